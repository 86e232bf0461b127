// Stand-in for Learun.Util (Learun framework): Time, the time-stamp conversions that the code calls.
using System;

namespace Learun.Util
{
    /// <summary>
    /// 时间
    /// </summary>
    public partial class Time
    {
        /// <summary>
        /// 毫秒时间戳转为本地时间
        /// </summary>
        /// <param name="millTime">毫秒时间戳</param>
        public static DateTime GetTimeForMillTime(string millTime)
        {
            DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return start.AddMilliseconds(long.Parse(millTime));
        }
    }
}
