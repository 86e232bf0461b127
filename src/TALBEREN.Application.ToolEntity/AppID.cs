namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 应用
    /// </summary>
    public enum AppID
    {
        /// <summary>
        /// 门店端
        /// </summary>
        门店端 = 11,
        /// <summary>
        /// C 端
        /// </summary>
        C端 = 12,
        /// <summary>
        /// 推推
        /// </summary>
        推推 = 21
    }
}
