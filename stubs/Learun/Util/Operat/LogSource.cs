// Stand-in for Learun.Util.Operat (Learun framework): LogSource, the channels a log entry comes from.
namespace Learun.Util.Operat
{
    /// <summary>
    /// 日志来源
    /// </summary>
    public enum LogSource
    {
        /// <summary>
        /// 后台
        /// </summary>
        后台 = 1,
        /// <summary>
        /// 微商城
        /// </summary>
        微商城 = 2
    }
}
