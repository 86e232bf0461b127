namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口日志：信息与开关日志
    /// </summary>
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
        /// 写信息日志（isLog 为 false 时按 Web.config 的 IsLog 决定）
        /// </summary>
        public static void WriteLog(string message, bool isLog)
        {
            if (isLog || Learun.Util.Config.GetValue("IsLog") == "true")
            {
                WriteLog("INFO", "", message);
            }
        }
    }
}
