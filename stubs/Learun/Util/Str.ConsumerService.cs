// Stand-in for Learun.Util (Learun framework): Str, members that ConsumerService calls.
using System;
using System.Text;

namespace Learun.Util
{
    public partial class Str
    {
        private static readonly Random randomNum = new Random();

        /// <summary>
        /// 生成唯一编号（时间 + 随机数字）
        /// </summary>
        public static string GenUniqueNo0Text()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssfff") + GetRandNum(4);
        }

        /// <summary>
        /// 指定位数的随机数字
        /// </summary>
        public static string GetRandNum(int length)
        {
            var sb = new StringBuilder();
            lock (randomNum)
            {
                for (int i = 0; i < length; i++)
                {
                    sb.Append(randomNum.Next(10));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Base64 编码
        /// </summary>
        public static string Base64Encode(Encoding encoding, string source)
        {
            return Convert.ToBase64String(encoding.GetBytes(source ?? ""));
        }
    }
}
