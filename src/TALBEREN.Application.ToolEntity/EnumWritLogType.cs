namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 日志级别
    /// </summary>
    public enum EnumWritLogType
    {
        /// <summary>
        /// 信息
        /// </summary>
        INFO,
        /// <summary>
        /// 警告
        /// </summary>
        WARN,
        /// <summary>
        /// 错误
        /// </summary>
        ERROR
    }
}
