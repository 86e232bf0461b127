/*
 * Declares the WCF contract for store-order payment endpoints over HTTP: encryption and decryption
 * calls, a payment notification and a refund notification. The operations with WebInvoke are JSON
 * POSTs. The payment notification takes only the merchant number, which its UriTemplate binds from
 * the last URL segment, and returns a Task. The refund notification instead receives the payment
 * model as a wrapped JSON member named data.
 */
using Learun.Util.WXPayment;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Name and Namespace set the contract's published identity, which bound clients depend on.
    /// Changing either string breaks existing callers even if the C# interface name stays the same.
    /// </summary>
    [ServiceContract(Name = "IWxPayStoreOrder", Namespace = "api.store.example")]
    public interface IWxPayStoreOrder
    {
        /// <summary>
        /// Carries no WebInvoke attribute, so it sets no verb, URI template or JSON format of its
        /// own. Each other member here sets POST with JSON request and response.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 解密
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("解密")]
        string Decrypt();

        /// <summary>
        /// 加密
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("加密")]
        string Encrypt();

        /// <summary>
        /// 支付通知，根据微信平台规则，自己刚进行相应的流程，最好以不要随便报错，因为微信平台为安全机制，报错后自动关闭此功能，造成支付完成，无法修改订单
        /// 通知地址：WxPayStoreOrder.svc/WxPayNotifyMessage/{商户号}，报文为微信支付的通知
        /// </summary>
        /// <param name="mchId">商户号</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "WxPayNotifyMessage/{mchId}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("支付通知，根据微信平台规则，自己刚进行相应的流程，最好以不要随便报错，因为微信平台为安全机制，报错后自动关闭此功能，造成支付完成，无法修改订单")]
        Task<WxPayNotifyModel> WxPayNotifyMessage(string mchId);

        /// <summary>
        /// 退款通知
        /// </summary>
        /// <param name="data">微信支付的通知</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("退款通知")]
        WxPayNotifyModel WxRefundNotifyMessage(WxPaymentModel data);
    }
}
