// Stand-in for Learun.Util (Learun framework): Str, the string and number generators.
using System;
using System.Text;

namespace Learun.Util
{
    /// <summary>
    /// 常用字符串方法
    /// </summary>
    public partial class Str
    {
        private static readonly Random random = new Random();
        private const string UniqueChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        /// <summary>
        /// 生成6位随机码（大写字母与数字）
        /// </summary>
        public static string GenUnique6Text()
        {
            var sb = new StringBuilder(6);
            lock (random)
            {
                for (int i = 0; i < 6; i++)
                {
                    sb.Append(UniqueChars[random.Next(UniqueChars.Length)]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 日期转成时间戳(秒)，缺省为当前时间
        /// </summary>
        /// <param name="time">时间</param>
        public static int DttoInt(DateTime? time = null)
        {
            if (!time.HasValue)
            {
                time = DateTime.Now;
            }
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = time.Value - startTime;
            return (int)toNow.TotalSeconds;
        }
    }
}
