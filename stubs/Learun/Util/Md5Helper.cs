// Stand-in for Learun.Util (Learun framework): Md5Helper.
using System.Security.Cryptography;
using System.Text;

namespace Learun.Util
{
    /// <summary>
    /// MD5加密
    /// </summary>
    public class Md5Helper
    {
        /// <summary>
        /// MD5加密（UTF-8，小写十六进制）
        /// </summary>
        /// <param name="str">加密字符</param>
        /// <param name="code">加密位数16/32</param>
        public static string Encrypt(string str, int code)
        {
            string strEncrypt = string.Empty;
            if (code == 16)
            {
                strEncrypt = Hash(str).Substring(8, 16);
            }
            if (code == 32)
            {
                strEncrypt = Hash(str);
            }
            return strEncrypt;
        }

        public static string Hash(string str)
        {
            using (var md5 = MD5.Create())
            {
                byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
                var sb = new StringBuilder(32);
                foreach (var b in bytes)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
