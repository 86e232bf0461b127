// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): WxPayPlaceOrderInput, a JSAPI order.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// JSAPI下单参数
    /// </summary>
    public class WxPayPlaceOrderInput : WXPayModel
    {
        /// <summary>
        /// 小程序AppId
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 通知地址
        /// </summary>
        public string NotifyUrl { get; set; }
        /// <summary>
        /// 商品描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 订单总金额（分）
        /// </summary>
        public int AountTotal { get; set; }
        /// <summary>
        /// 支付者OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// 商户订单号
        /// </summary>
        public string OutTradeNo { get; set; }
        /// <summary>
        /// 交易结束时间
        /// </summary>
        public string TimeExpire { get; set; }
    }
}
