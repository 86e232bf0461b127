// Stand-in for Learun.Util (Learun framework): CommonHelper, the request timer.
using System.Diagnostics;

namespace Learun.Util
{
    /// <summary>
    /// 常用帮助
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// 开始计时
        /// </summary>
        public static Stopwatch TimerStart()
        {
            var watch = new Stopwatch();
            watch.Start();
            return watch;
        }

        /// <summary>
        /// 结束计时，返回耗时（毫秒）
        /// </summary>
        public static string TimerEnd(this Stopwatch watch)
        {
            watch.Stop();
            return watch.ElapsedMilliseconds.ToString();
        }

        /// <summary>
        /// 两段都有内容时拼接，否则为 null
        /// </summary>
        public static string SplicingLastChar(this object first, object last)
        {
            string a = first?.ToString();
            string b = last?.ToString();
            if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
            {
                return null;
            }
            return a + b;
        }
    }
}
