using Learun.Loger;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口日志
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="level">级别：ERROR、WARN、INFO、DEBUG</param>
        /// <param name="method">方法名</param>
        /// <param name="message">内容</param>
        public static void WriteLog(string level, string method, string message)
        {
            Log logger = LogFactory.GetLogger("WcfInterface");
            string text = $"{method}：{message}";
            switch ((level ?? "").ToUpper())
            {
                case "ERROR":
                    logger.Error(text);
                    break;
                case "WARN":
                    logger.Warn(text);
                    break;
                case "INFO":
                    logger.Info(text);
                    break;
                default:
                    logger.Debug(text);
                    break;
            }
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

        /// <summary>
        /// 写调试日志（isError 为 true 时写错误日志）
        /// </summary>
        /// <param name="message">内容</param>
        /// <param name="isError">是否错误</param>
        public static void WriteLog(string message, bool isError = false)
        {
            WriteLog(isError ? "ERROR" : "DEBUG", "WcfInterface", message);
        }
    }
}
