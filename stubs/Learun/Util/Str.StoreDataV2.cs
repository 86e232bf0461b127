// Stand-in for Learun.Util (Learun framework): Str, the unique text, code and number helpers.
using System;
using System.Text;

namespace Learun.Util
{
    public partial class Str
    {
        private const string Base32Chars = "0123456789ABCDEFGHJKMNPQRSTVWXYZ";

        /// <summary>
        /// 生成指定位数的随机数字（首位不为0）
        /// </summary>
        /// <param name="length">位数</param>
        public static string GetNumOne(int length = 1)
        {
            var sb = new StringBuilder(length);
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    sb.Append(i == 0 ? random.Next(1, 10) : random.Next(0, 10));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Base64编码
        /// </summary>
        public static string Base64Encode(Encoding encoding, string text)
        {
            return Convert.ToBase64String(encoding.GetBytes(text ?? ""));
        }

        /// <summary>
        /// 数字转32进制编码
        /// </summary>
        public static string getLongEncode32(long value)
        {
            if (value == 0)
                return "0";
            var sb = new StringBuilder();
            long v = Math.Abs(value);
            while (v > 0)
            {
                sb.Insert(0, Base32Chars[(int)(v % 32)]);
                v /= 32;
            }
            return (value < 0 ? "-" : "") + sb;
        }

        /// <summary>
        /// 商品生产编号：客户数字ID（32进制）+ 商品数字ID（6位）
        /// </summary>
        public static string GetProductCode(int customerIntId, int? productIntId)
        {
            return GetProductCode(getLongEncode32(customerIntId), productIntId);
        }

        /// <summary>
        /// 商品生产编号：前缀 + 商品数字ID（6位）
        /// </summary>
        public static string GetProductCode(string prefix, int? productIntId)
        {
            return prefix + (productIntId ?? 0).ToString("D6");
        }
    }
}
