// Stand-in for Learun.Util (Learun framework): DESEncrypt, Learun's DES encryption (key: the first 8 characters of the
// key's MD5; output: upper-case hex).
using System.Security.Cryptography;
using System.Text;

namespace Learun.Util
{
    /// <summary>
    /// DES 加密
    /// </summary>
    public class DESEncrypt
    {
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="text">明文</param>
        /// <param name="sKey">密钥</param>
        public static string Encrypt(string text, string sKey)
        {
            using (var des = new DESCryptoServiceProvider())
            {
                byte[] input = Encoding.UTF8.GetBytes(text ?? "");
                byte[] key = Encoding.ASCII.GetBytes(Md5Helper.Encrypt(sKey ?? "", 32).ToUpper().Substring(0, 8));
                des.Key = key;
                des.IV = key;
                using (var ms = new System.IO.MemoryStream())
                using (var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    cs.FlushFinalBlock();
                    var sb = new StringBuilder();
                    foreach (byte b in ms.ToArray())
                    {
                        sb.AppendFormat("{0:X2}", b);
                    }
                    return sb.ToString();
                }
            }
        }
    }
}
