// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): QueryWxPayOrderInput.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 查询订单参数
    /// </summary>
    public class QueryWxPayOrderInput : WXPayModel
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 订单号类型：0 商户订单号，1 微信支付订单号
        /// </summary>
        public int? OrderType { get; set; }
    }
}
