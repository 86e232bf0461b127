namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 应用类型（日志分类）
    /// </summary>
    public enum ApplicationType
    {
        /// <summary>
        /// 网页应用
        /// </summary>
        WebApplication = 1
    }
}
