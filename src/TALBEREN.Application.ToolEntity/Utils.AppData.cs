using Learun.Loger;

namespace TALBEREN.Application.ToolEntity
{
    public static partial class Utils
    {
        /// <summary>
        /// 写调试日志
        /// </summary>
        /// <param name="message">内容</param>
        public static void WriteLog(string message)
        {
            LogFactory.GetLogger("WcfInterface").Debug(message);
        }
    }
}
