// Stand-in for WeChatThirdPartyService.WXPayment (the WeChat Pay v3 client): IWXPayment, the calls the services make.
using Learun.Util.WXPayment;
using System.Threading.Tasks;

namespace WeChatThirdPartyService.WXPayment
{
    /// <summary>
    /// 微信支付
    /// </summary>
    public interface IWXPayment
    {
        /// <summary>
        /// 平台证书
        /// </summary>
        object Certificates(WXPayModel model);
        /// <summary>
        /// JSAPI下单
        /// </summary>
        WxPayPlaceOrderOutput PlaceOrder(WxPayPlaceOrderInput input);
        /// <summary>
        /// 查询订单
        /// </summary>
        Task<QueryWxPayOrderOutput> QueryOrder(QueryWxPayOrderInput input);
        /// <summary>
        /// 关闭订单
        /// </summary>
        Task CloseOrder(CloseWxPayOrderInput input);
        /// <summary>
        /// 申请退款
        /// </summary>
        Task<WxPayRefundOutput> Refund(WxPayRefundInput input);
        /// <summary>
        /// 查询退款
        /// </summary>
        Task<QueryRefundOutput> QueryRefund(QueryWxPayRefundInput input);
        /// <summary>
        /// 验证通知签名
        /// </summary>
        Task<bool> NotifySign(WXPayModel model, string message, string serial, string signature);
        /// <summary>
        /// 解密通知数据
        /// </summary>
        string AesGcmDecrypt(AesGcmDecryptInput input);
        /// <summary>
        /// 加密（与解密对应）
        /// </summary>
        string AesGcmEncrypt(AesGcmDecryptInput input);
    }
}
