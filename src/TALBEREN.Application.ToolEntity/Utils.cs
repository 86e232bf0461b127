using Learun.Loger;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口日志
    /// </summary>
    public static partial class Utils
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
    }
}
