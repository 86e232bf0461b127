// Stand-in for Learun.Util (Learun framework): Str, the 32-base code.
using System;
using System.Text;

namespace Learun.Util
{
    public partial class Str
    {
        private const string Base32Chars = "0123456789ABCDEFGHJKLMNPQRSTUVWX";

        /// <summary>
        /// 数字转 32 进制编码
        /// </summary>
        public static string getLongEncode32(long value)
        {
            if (value <= 0)
            {
                return "0";
            }
            var sb = new StringBuilder();
            while (value > 0)
            {
                sb.Insert(0, Base32Chars[(int)(value % 32)]);
                value /= 32;
            }
            return sb.ToString();
        }
    }
}
