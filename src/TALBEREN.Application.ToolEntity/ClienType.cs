namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 调用端类型（日志分类）
    /// </summary>
    public enum ClienType
    {
        /// <summary>
        /// 智慧门店服务
        /// </summary>
        WisdomStoreWcfService = 3
    }
}
