// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): WXPayModel, the merchant's credentials.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 微信支付商户信息
    /// </summary>
    public class WXPayModel
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantId { get; set; }
        /// <summary>
        /// 商户API私钥
        /// </summary>
        public string PrivateKey { get; set; }
        /// <summary>
        /// 商户证书序列号
        /// </summary>
        public string SerialNo { get; set; }
        /// <summary>
        /// APIv3密钥
        /// </summary>
        public string APIV3Key { get; set; }
    }
}
