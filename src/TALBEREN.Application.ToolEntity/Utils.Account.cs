using Learun.Loger;

namespace TALBEREN.Application.ToolEntity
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

        /// <summary>
        /// 写信息日志
        /// </summary>
        /// <param name="method">方法名</param>
        /// <param name="message">内容</param>
        public static void Info(string method, string message)
        {
            WriteLog("INFO", method, message);
        }
    }
}
