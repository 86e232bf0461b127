// Stand-in for Learun.Util (Learun framework): CommonHelper, the timer and serial-number helpers.
using System;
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
        public static long TimerEnd(this Stopwatch watch)
        {
            watch.Stop();
            return watch.ElapsedMilliseconds;
        }

        /// <summary>
        /// 自动生成编号：时间（到毫秒）加4位随机数
        /// </summary>
        public static string CreateNo()
        {
            lock (random)
            {
                return DateTime.Now.ToString("yyyyMMddHHmmssfff") + random.Next(1000, 10000);
            }
        }

        private static readonly Random random = new Random();
    }
}
