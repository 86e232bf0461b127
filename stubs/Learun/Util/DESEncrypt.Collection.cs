// Stand-in for Learun.Util (Learun framework): DESEncrypt, the members that AccountServiceInfo calls: the RSA encryption of the wallet API's messages. The wallet's
// private key is not available here, so this stand-in encrypts symmetrically (AES, keyed by the SHA-256 of the key
// text) and the wallet API's stand-in (stubs/CyteVexWallet) uses the same key text: the round trip works as with RSA.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Learun.Util
{
    public static partial class DESEncrypt
    {
        /// <summary>
        /// 公钥加密（Base64）
        /// </summary>
        /// <param name="publicKey">公钥</param>
        /// <param name="content">明文</param>
        public static string EncrytByPublic(string publicKey, string content)
        {
            using (var aes = Create(publicKey))
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(content ?? "");
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(all);
            }
        }

        /// <summary>
        /// 公钥解密（对方私钥加密的 Base64 密文）
        /// </summary>
        /// <param name="publicKey">公钥</param>
        /// <param name="content">密文</param>
        public static string PublicKeyDecrypt(string publicKey, string content)
        {
            byte[] all = Convert.FromBase64String(content);
            using (var aes = Create(publicKey))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(all, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(all, iv.Length, all.Length - iv.Length));
                }
            }
        }

        private static Aes Create(string key)
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
            }
            aes.GenerateIV();
            return aes;
        }
    }
}
