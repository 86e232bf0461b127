// Stand-in for Learun.Util (Learun framework): Extensions, the date format and list check used by the activity service.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Util
{
    /// <summary>
    /// 时间格式扩展
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>
        /// 格式化为到分钟的时间，日期以 separator 分隔（如 2024/01/02 10:30）
        /// </summary>
        public static string ToMiniuteString(this DateTime dateTime, string separator = "-")
        {
            return dateTime.ToString("yyyy" + separator + "MM" + separator + "dd HH:mm");
        }

        /// <summary>
        /// 集合为 null 或没有元素
        /// </summary>
        public static bool IsEmptyList<T>(this IEnumerable<T> list)
        {
            return list == null || !list.Any();
        }
    }
}
