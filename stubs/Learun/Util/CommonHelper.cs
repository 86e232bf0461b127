// Stand-in for Learun.Util (Learun framework): CommonHelper, the timer of an interface call.
using System.Diagnostics;

namespace Learun.Util
{
    /// <summary>
    /// 常用公共类
    /// </summary>
    public partial class CommonHelper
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
        /// 计时器结束：用时（毫秒）
        /// </summary>
        public static string TimerEnd(Stopwatch watch)
        {
            watch.Stop();
            return watch.ElapsedMilliseconds.ToString();
        }
    }
}
