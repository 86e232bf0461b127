using Learun.Loger;

namespace TALBEREN.Application.ToolEntity
{
    public static partial class Utils
    {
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
        /// 写调试日志
        /// </summary>
        /// <param name="message">内容</param>
        public static void WriteLog(string message)
        {
            LogFactory.GetLogger("WcfInterface").Debug(message);
        }

        /// <summary>
        /// 写调试日志（isLog 为假时不写）
        /// </summary>
        /// <param name="message">内容</param>
        /// <param name="isLog">是否写</param>
        public static void WriteLog(string message, bool isLog)
        {
            if (isLog)
            {
                WriteLog(message);
            }
        }
    }
}
