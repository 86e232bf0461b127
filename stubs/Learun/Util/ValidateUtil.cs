// Stand-in for Learun.Util (Learun framework): ValidateUtil, format checks of user input.
using System.Text.RegularExpressions;

namespace Learun.Util
{
    /// <summary>
    /// 数据格式验证
    /// </summary>
    public static partial class ValidateUtil
    {
        /// <summary>
        /// 是否为手机号（1开头的11位数字）或固定电话（区号-号码）
        /// </summary>
        public static bool IsValidPhoneAndMobile(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            return Regex.IsMatch(value, @"^1\d{10}$") || Regex.IsMatch(value, @"^0\d{2,3}-?\d{7,8}$");
        }
    }
}
