// Stand-in for Learun.Util (Learun framework): Extensions, the conversion helpers.
using System;
using System.Globalization;

namespace Learun.Util
{
    /// <summary>
    /// 类型转换扩展
    /// </summary>
    public static partial class Extensions
    {
        #region 数值转换
        /// <summary>
        /// 转换为整型，失败为 0
        /// </summary>
        public static int ToInt(this object data)
        {
            if (data == null)
                return 0;
            int result;
            var success = int.TryParse(data.ToString(), out result);
            if (success)
                return result;
            double number;
            if (double.TryParse(data.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out number)
                && number >= int.MinValue && number <= int.MaxValue)
                return Convert.ToInt32(number);
            return 0;
        }

        /// <summary>
        /// 转换为可空整型，失败为 null
        /// </summary>
        public static int? ToIntOrNull(this object data)
        {
            if (data == null)
                return null;
            int result;
            bool isValid = int.TryParse(data.ToString(), out result);
            if (isValid)
                return result;
            return null;
        }

        /// <summary>
        /// 转换为双精度浮点数，失败为 0
        /// </summary>
        public static double ToDouble(this object data)
        {
            if (data == null)
                return 0;
            double result;
            return double.TryParse(data.ToString(), out result) ? result : 0;
        }

        /// <summary>
        /// 转换为双精度浮点数,并按指定的小数位4舍5入
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="digits">小数位数</param>
        public static double ToDouble(this object data, int digits)
        {
            return Math.Round(ToDouble(data), digits);
        }

        /// <summary>
        /// 转换为可空双精度浮点数，失败为 null
        /// </summary>
        public static double? ToDoubleOrNull(this object data)
        {
            if (data == null)
                return null;
            double result;
            bool isValid = double.TryParse(data.ToString(), out result);
            if (isValid)
                return result;
            return null;
        }

        /// <summary>
        /// 转换为高精度浮点数，失败为 0
        /// </summary>
        public static decimal ToDecimal(this object data)
        {
            if (data == null)
                return 0;
            if (data is decimal)
                return (decimal)data;
            decimal result;
            if (decimal.TryParse(data.ToString(), out result))
                return result;
            if (decimal.TryParse(data.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            return 0;
        }

        /// <summary>
        /// 转换为高精度浮点数,并按指定的小数位4舍5入
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="digits">小数位数</param>
        public static decimal ToDecimal(this object data, int digits)
        {
            return Math.Round(ToDecimal(data), digits);
        }

        /// <summary>
        /// 转换为可空高精度浮点数，失败为 null
        /// </summary>
        public static decimal? ToDecimalOrNull(this object data)
        {
            if (data == null)
                return null;
            if (data is decimal)
                return (decimal)data;
            decimal result;
            bool isValid = decimal.TryParse(data.ToString(), out result)
                || decimal.TryParse(data.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            if (isValid)
                return result;
            return null;
        }
        #endregion

        #region 日期转换
        /// <summary>
        /// 转换为日期，失败为 DateTime.MinValue
        /// </summary>
        public static DateTime ToDate(this object data)
        {
            if (data == null)
                return DateTime.MinValue;
            if (data is DateTime)
                return (DateTime)data;
            DateTime result;
            return DateTime.TryParse(data.ToString(), out result) ? result : DateTime.MinValue;
        }

        /// <summary>
        /// 转换为可空日期，失败为 null
        /// </summary>
        public static DateTime? ToDateOrNull(this object data)
        {
            if (data == null)
                return null;
            if (data is DateTime)
                return (DateTime)data;
            DateTime result;
            bool isValid = DateTime.TryParse(data.ToString(), out result);
            if (isValid)
                return result;
            return null;
        }

        /// <summary>
        /// 转换为日期的当天（零点）
        /// </summary>
        public static DateTime ToTimeDay(this object data)
        {
            return ToDate(data).Date;
        }
        #endregion

        #region 布尔转换
        /// <summary>
        /// 转换为布尔值（1/是/yes/true 为真）
        /// </summary>
        public static bool ToBool(this object data)
        {
            if (data == null)
                return false;
            bool? value = GetBool(data);
            if (value != null)
                return value.Value;
            bool result;
            return bool.TryParse(data.ToString(), out result) && result;
        }

        private static bool? GetBool(object data)
        {
            switch (data.ToString().Trim().ToLower())
            {
                case "0":
                    return false;
                case "1":
                    return true;
                case "是":
                    return true;
                case "否":
                    return false;
                case "yes":
                    return true;
                case "no":
                    return false;
                default:
                    return null;
            }
        }
        #endregion

        #region 字符串转换
        /// <summary>
        /// 转换为字符串，null 为空字符串
        /// </summary>
        public static string ToString(object data)
        {
            return data == null ? string.Empty : data.ToString().Trim();
        }
        #endregion
    }
}
