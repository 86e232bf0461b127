// Stand-in for Learun.Util (Learun framework): Utils, the log writer in the form the account service calls it.
namespace Learun.Util
{
    /// <summary>
    /// 接口日志（账号服务用到的写法）
    /// </summary>
    public static partial class Utils
    {
        /// <summary>
        /// 写调试日志
        /// </summary>
        /// <param name="message">内容</param>
        /// <param name="isError">是否为错误</param>
        public static void WriteLog(string message, bool isError = false)
        {
            WriteLog(isError ? "ERROR" : "DEBUG", "", message);
        }
    }
}
