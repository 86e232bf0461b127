// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): WxPayRefundOutput, a refund as WeChat Pay keeps it.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 退款结果
    /// </summary>
    public class WxPayRefundOutput
    {
        public string refund_id { get; set; }
        public string out_refund_no { get; set; }
        public string out_trade_no { get; set; }
        public string status { get; set; }
        public string create_time { get; set; }
        public int refund { get; set; }
        public int total { get; set; }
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
