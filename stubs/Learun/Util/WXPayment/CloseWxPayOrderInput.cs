// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): CloseWxPayOrderInput.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 关闭订单参数
    /// </summary>
    public class CloseWxPayOrderInput : WXPayModel
    {
        /// <summary>
        /// 商户号（查支付配置）
        /// </summary>
        public string MchId { get; set; }
        /// <summary>
        /// 商户订单号
        /// </summary>
        public string OrderNo { get; set; }
    }
}
