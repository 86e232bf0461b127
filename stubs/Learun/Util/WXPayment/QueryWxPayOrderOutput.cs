// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): QueryWxPayOrderOutput, the order as WeChat Pay keeps it.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 查询订单结果
    /// </summary>
    public class QueryWxPayOrderOutput : WxPayResourceDecryptModel
    {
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
