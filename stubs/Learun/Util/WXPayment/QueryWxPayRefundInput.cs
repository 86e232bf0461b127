// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): QueryWxPayRefundInput.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 查询退款参数
    /// </summary>
    public class QueryWxPayRefundInput : WXPayModel
    {
        /// <summary>
        /// 商户退款单号
        /// </summary>
        public string out_refund_no { get; set; }
    }
}
