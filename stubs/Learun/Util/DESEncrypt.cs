// Stand-in for Learun.Util (Learun framework): DESEncrypt, DES encryption of a text with a key, as hex.
using System.Security.Cryptography;
using System.Text;

namespace Learun.Util
{
    /// <summary>
    /// DES加密
    /// </summary>
    public static partial class DESEncrypt
    {
        /// <summary>
        /// 加密数据：密钥取 MD5(key) 的前8位，结果为大写十六进制
        /// </summary>
        /// <param name="Text">明文</param>
        /// <param name="sKey">密钥</param>
        public static string Encrypt(string Text, string sKey)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] inputByteArray = Encoding.UTF8.GetBytes(Text ?? "");
                byte[] key = Encoding.ASCII.GetBytes(Md5Helper.Encrypt(sKey ?? "", 32).ToUpper().Substring(0, 8));
                des.Key = key;
                des.IV = key;
                using (ICryptoTransform encryptor = des.CreateEncryptor())
                {
                    byte[] result = encryptor.TransformFinalBlock(inputByteArray, 0, inputByteArray.Length);
                    StringBuilder ret = new StringBuilder();
                    foreach (byte b in result)
                    {
                        ret.AppendFormat("{0:X2}", b);
                    }
                    return ret.ToString();
                }
            }
        }
    }
}
