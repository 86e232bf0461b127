// Stand-in for Learun.Util (Learun framework): Str, more text helpers (unique text, numbers, codes, Base64).
using System;
using System.Text;

namespace Learun.Util
{
    public partial class Str
    {
        private const string Encode32Chars = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";

        /// <summary>
        /// 生成一个指定位数的随机数字文本
        /// </summary>
        /// <param name="length">位数</param>
        public static string GetNumOne(int length = 1)
        {
            var sb = new StringBuilder();
            lock (random)
            {
                for (int i = 0; i < Math.Max(length, 1); i++)
                {
                    sb.Append(random.Next(i == 0 ? 1 : 0, 10));
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// 客户编号与产品编号组成的产品码
        /// </summary>
        public static string GetProductCode(int customerIntId, int? productIntId)
        {
            return getLongEncode32(customerIntId) + "-" + getLongEncode32(productIntId ?? 0);
        }

    }
}
