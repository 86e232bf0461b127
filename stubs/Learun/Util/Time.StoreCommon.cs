// Stand-in for Learun.Util (Learun framework): Time, the Unix time of the request signature.
using System;

namespace Learun.Util
{
    public partial class Time
    {
        /// <summary>
        /// 当前 Unix 时间（秒）
        /// </summary>
        /// <param name="userId">用户（不参与计算）</param>
        /// <param name="device">设备（不参与计算）</param>
        public static int Gettime(string userId = "0", int device = 6)
        {
            return (int)(DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds;
        }
    }
}
