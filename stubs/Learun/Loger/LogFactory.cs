// Stand-in for Learun.Loger (Learun framework): LogFactory.
namespace Learun.Loger
{
    /// <summary>
    /// 日志工厂
    /// </summary>
    public class LogFactory
    {
        /// <summary>
        /// 取指定名称的日志
        /// </summary>
        /// <param name="str">日志名称</param>
        public static Log GetLogger(string str)
        {
            return new Log(str);
        }
    }
}
