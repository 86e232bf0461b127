// Stand-in for Learun.Util.TimerHelper (Learun's request timing log): each timing is written to the log.
namespace Learun.Util
{
    /// <summary>
    /// 接口耗时记录
    /// </summary>
    public static class TimerHelper
    {
        /// <summary>
        /// 记一次耗时
        /// </summary>
        public static void Add(string method, long costtime, string data)
        {
            Learun.Loger.LogFactory.GetLogger("Timer").Info(method + " used " + costtime + "ms " + data);
        }
    }
}
