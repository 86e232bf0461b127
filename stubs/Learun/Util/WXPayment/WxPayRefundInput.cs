// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): WxPayRefundInput, a refund request.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 申请退款参数
    /// </summary>
    public class WxPayRefundInput : WXPayModel
    {
        /// <summary>
        /// 商户订单号
        /// </summary>
        public string out_trade_no { get; set; }
        /// <summary>
        /// 商户退款单号
        /// </summary>
        public string out_refund_no { get; set; }
        /// <summary>
        /// 退款原因
        /// </summary>
        public string reason { get; set; }
        /// <summary>
        /// 退款金额（分）
        /// </summary>
        public int refund { get; set; }
    }
}
