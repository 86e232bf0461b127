// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): WxPayPlaceOrderOutput, what the mini program needs to pay.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// JSAPI下单结果（小程序调起支付参数）
    /// </summary>
    public class WxPayPlaceOrderOutput
    {
        /// <summary>
        /// 预支付交易会话标识
        /// </summary>
        public string prepay_id { get; set; }
        /// <summary>
        /// 小程序AppId
        /// </summary>
        public string appId { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        public string timeStamp { get; set; }
        /// <summary>
        /// 随机串
        /// </summary>
        public string nonceStr { get; set; }
        /// <summary>
        /// 订单详情扩展字符串
        /// </summary>
        public string package { get; set; }
        /// <summary>
        /// 签名方式
        /// </summary>
        public string signType { get; set; }
        /// <summary>
        /// 签名
        /// </summary>
        public string paySign { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string message { get; set; }
    }
}
