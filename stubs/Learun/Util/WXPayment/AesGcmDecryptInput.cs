// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): AesGcmDecryptInput, the input of the notice decryption.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 通知报文解密参数
    /// </summary>
    public class AesGcmDecryptInput
    {
        /// <summary>
        /// 附加数据
        /// </summary>
        public string AssociatedData { get; set; }
        /// <summary>
        /// 随机串
        /// </summary>
        public string Nonce { get; set; }
        /// <summary>
        /// 密文（Base64）
        /// </summary>
        public string Ciphertext { get; set; }
        /// <summary>
        /// APIv3密钥
        /// </summary>
        public string APIV3Key { get; set; }
    }
}
