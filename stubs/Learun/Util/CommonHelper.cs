// Stand-in for Learun.Util (Learun framework): CommonHelper, the request timer.
using System.Diagnostics;

namespace Learun.Util
{
    /// <summary>
    /// 常用公共类
    /// </summary>
    public static partial class CommonHelper
    {
        /// <summary>
        /// 计时器开始
        /// </summary>
        public static Stopwatch TimerStart()
        {
            Stopwatch watch = new Stopwatch();
            watch.Reset();
            watch.Start();
            return watch;
        }

        /// <summary>
        /// 计时器结束，返回耗时（毫秒）
        /// </summary>
        public static string TimerEnd(this Stopwatch watch)
        {
            watch.Stop();
            double costtime = watch.ElapsedMilliseconds;
            return costtime.ToString();
        }
    }
}
