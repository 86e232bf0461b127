// Stand-in for Learun.Util (Learun framework): the conversions the store-order service calls (result check, date text,
// rounded double, list joining).
using System;
using System.Collections.Generic;

namespace Learun.Util
{
    public static partial class Extensions
    {
        /// <summary>
        /// 返回码是否成功
        /// </summary>
        public static bool IsSuccess(this EnumCode code)
        {
            return code == EnumCode.Success;
        }

        /// <summary>
        /// 时间文本（yyyy-MM-dd HH:mm:ss），空为空串
        /// </summary>
        public static string ToDateTimeString(this DateTime? value)
        {
            return value.HasValue ? value.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";
        }

        /// <summary>
        /// 转为 double 并保留 digits 位小数（四舍五入），空为 0
        /// </summary>
        public static double ToDoubleByParam(this decimal? value, int digits)
        {
            return value.HasValue ? (double)Math.Round(value.Value, digits, MidpointRounding.AwayFromZero) : 0d;
        }

        /// <summary>
        /// 以分隔符连接
        /// </summary>
        public static string Splice(this List<string> list, string separator)
        {
            return list == null ? "" : string.Join(separator, list);
        }
    }
}
