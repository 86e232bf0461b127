/*
 * Handles payment notifications sent to a merchant's callback through a WCF service. It verifies
 * each notification's signature and decrypts its resource with the merchant's stored API v3 key.
 * It then records the trade result on the newest matching consumer pay log and, on success, marks
 * the linked order as paid. The order client, data center and cache are static, so every service
 * instance shares them. Each instance owns its own payment helper.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.WXPayment;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Serialization;
using evrador_Client_References.ICyteVexOrderApiServiceReference;
using WeChatThirdPartyService.WXPayment;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Fault details are included in responses, and the service can run with or without ASP.NET
    /// compatibility mode.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class WxPayStoreOrder : IWxPayStoreOrder
    {
        /// <summary>
        /// Static cache handle, created once when the type is first used and shared by all
        /// instances.
        /// </summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary>
        /// Shared order API client that the constructor creates lazily and replaces when its
        /// channel has faulted.
        /// </summary>
        public static IOrderApi dataService = null;
        public static DataCenter dataCenter = null;

        /// <summary>
        /// Passed to ZJOrderInfoV2 when an order is edited; nothing in this class assigns it.
        /// </summary>
        private RequestHead<ClientEntity> client;
        public void DoWork()
        {
        }

        IWXPayment _WXPayment = new WXPaymentService();
        public WxPayStoreOrder()
        {
            // If the client is not an ICommunicationObject, the null-conditional gives null, which
            // is not Faulted, so only a null client is replaced.
            if (dataService == null || (dataService as ICommunicationObject)?.State == CommunicationState.Faulted)
            {
                dataService = new evrador_Client_References.ICyteVexOrderApiServiceReference.OrderApiClient();
            }
            if (dataCenter == null)
            {
                dataCenter = new TALBEREN.Application.ToolService.WisdomStoreWcfService.DataCenter();
            }
        }

        /// <summary>
        /// Decrypt and Encrypt both fill an AesGcmDecryptInput with fixed values and pass it to the
        /// payment service's AES-GCM routines, returning its string result.
        /// </summary>
        public string Decrypt()
        {
            string Ciphertext = string.Empty;
            AesGcmDecryptInput input = new AesGcmDecryptInput()
            {
                AssociatedData = string.Empty,
                Nonce = "asdasdasd",
                Ciphertext = Ciphertext,
                APIV3Key = "<APIV3_KEY_PLACEHOLDER>"
            };
            var res = _WXPayment.AesGcmDecrypt(input);
            return res;
        }

        public string Encrypt()
        {
            AesGcmDecryptInput input = new AesGcmDecryptInput()
            {
                AssociatedData = string.Empty,
                Nonce = "asdasdasd",
                Ciphertext = "<PRIVATE_KEY_PLACEHOLDER>",
                APIV3Key = "<APIV3_KEY_PLACEHOLDER>"
            };
            string result = _WXPayment.AesGcmEncrypt(input);
            return result;
        }

        /// <summary>
        /// 支付通知，根据微信平台规则，自己刚进行相应的流程，最好以不要随便报错，因为微信平台为安全机制，报错后自动关闭此功能，造成支付完成，无法修改订单
        /// </summary>
        /// <param name="mchId"></param>
        /// <returns></returns>
        public async Task<WxPayNotifyModel> WxPayNotifyMessage(string mchId)
        {
            // Returning a FAIL model covers a missing merchant config, a missing key or a bad
            // signature; any exception is logged and rethrown to the caller instead.
            try
            {
                // The whole incoming WCF message is read as text and deserialized as XML into
                // WxPaymentModel.
                string bodystr = OperationContext.Current.RequestContext.RequestMessage.ToString();
                XmlSerializer xs = new XmlSerializer(typeof(WxPaymentModel));
                using (StringReader reader = new StringReader(bodystr))
                {
                    WxPaymentModel data = (WxPaymentModel)xs.Deserialize(reader);
                    WebHeaderCollection header = WebOperationContext.Current.IncomingRequest.Headers;//获得header信息
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // Every header is copied into a dictionary only so it can be logged as JSON.
                    foreach (var item in header.Keys)
                    {
                        dict.Add(item.ToString(), header[item.ToString()]);
                    }

                    string timestamp = header.Get("Wechatpay-Timestamp");
                    string nonce = header.Get("Wechatpay-Nonce");
                    // The body used for the signature check is the deserialized model serialized
                    // again with Json.NET, not the raw request bytes.
                    string body = JsonConvert.SerializeObject(data);
                    string serial = header.Get("Wechatpay-Serial");
                    string signature = header.Get("Wechatpay-Signature");
                    Utils.WriteLog("Headers===>>>> " + dict.ToJson());

                    Utils.WriteLog("Body===>>> " + data.ToJson());
                    //实例化微信支付模型
                    WXPayModel model = new WXPayModel();
                    StoreWxPayinfoIBLL storeWxPay = new StoreWxPayinfoBLL();
                    // Merchant settings are looked up by the mchId argument, and the first match
                    // is used.
                    var wxPayinfoList = storeWxPay.GetList(new { MchId = mchId }.ToJson());
                    WxPayinfoEntity wxPayInfoEntity =wxPayinfoList.ToList().FirstOrDefault();
                    
                    if (wxPayInfoEntity == null)
                    {
                        return new WxPayNotifyModel
                        {
                            code = "FAIL",
                            message = "失败"
                        };
                    }
                    model.MerchantId = wxPayInfoEntity.MchId;
                    model.PrivateKey = wxPayInfoEntity.SecretKey;
                    model.SerialNo = wxPayInfoEntity.SerialNo;
                    model.APIV3Key = wxPayInfoEntity.APIV3Key;
                    //验证APIV3Key是否为空，不为空则解密
                    if (string.IsNullOrEmpty(model.APIV3Key))
                    {
                        // Without the API v3 key the resource cannot be decrypted, so the
                        // notification is rejected before the signature is checked.
                        return new WxPayNotifyModel
                        {
                            code = "FAIL",
                            message = "APIV3Key为空"
                        };
                    }
                    //验证签名是否成功
                    string str = timestamp + "\n" + nonce + "\n" + body + "\n";
                    // The signed message is timestamp, nonce and body, each followed by a newline,
                    // checked against the Wechatpay-Serial and Wechatpay-Signature headers.
                    var signRes = await _WXPayment.NotifySign(model, str, serial, signature);
                    if (!signRes)
                    {
                        return new WxPayNotifyModel
                        {
                            code = "FAIL",
                            message = "失败"
                        };
                    }
                    // The encrypted resource is decrypted with its own nonce and associated data
                    // plus the merchant key, and the resulting JSON holds the trade details.
                    AesGcmDecryptInput decryptInput = new AesGcmDecryptInput()
                    {
                        AssociatedData = data.resource.associated_data,
                        Nonce = data.resource.nonce,
                        Ciphertext = data.resource.ciphertext,
                        APIV3Key = model.APIV3Key
                    };
                    var text = _WXPayment.AesGcmDecrypt(decryptInput);
                    Utils.WriteLog("AesGcmDecrypt ==>>> " + text);
                    WxPayResourceDecryptModel resourceModel = JsonConvert.DeserializeObject<WxPayResourceDecryptModel>(text);

                    StoreConsumerPayLogIBLL storePayLog = new StoreConsumerPayLogBLL();
                    var consumerPayLog = storePayLog.GetList(new { OrderNo = resourceModel.out_trade_no }.ToJson());
                    // Several pay logs can share one order number. The newest by CreateDate is
                    // updated, and if none exists nothing is saved but SUCCESS is still returned.
                    ConsumerPayLogEntity consumerPayLogList = consumerPayLog.OrderByDescending(n => n.CreateDate).ToList().FirstOrDefault();
                    if (consumerPayLogList != null)
                    {
                        // These fields are overwritten on every notification, so a repeated
                        // notification rewrites the same log.
                        consumerPayLogList.TradeMode = 1;
                        consumerPayLogList.TradeDate = DateTime.Now;
                        consumerPayLogList.TradeType = resourceModel.trade_type;
                        consumerPayLogList.TradeState = resourceModel.trade_state;
                        consumerPayLogList.TransactionId = resourceModel.transaction_id;
                        consumerPayLogList.TradeStateDesc = resourceModel.trade_state_desc;
                        consumerPayLogList.BankType = resourceModel.bank_type;
                        consumerPayLogList.DeviceId = resourceModel.scene_info?.device_id;                        
                        // Trade states map to PayMark values: SUCCESS becomes 2, REFUND 3, CLOSED
                        // 4 and NOTPAY 5. Any other state keeps the existing PayMark but still
                        // saves the other fields.
                        switch (resourceModel.trade_state)
                        {
                            case "SUCCESS":
                                consumerPayLogList.PayMark = 2;
                                // The amount arrives in cents. For example, a payer_total of 1234
                                // gives 1234 / 100.00 = 12.34.
                                consumerPayLogList.PayAmount=Convert.ToDecimal(resourceModel.amount.payer_total / 100.00);
                                // success_time is parsed and stored as text to millisecond
                                // precision.
                                consumerPayLogList.SuccessTime=Convert.ToDateTime(resourceModel.success_time).ToString("yyyy-MM-dd HH:mm:ss.fff");
                                
                                break;
                            case "REFUND":
                                consumerPayLogList.PayMark = 3;
                                break;
                            case "CLOSED":
                                consumerPayLogList.PayMark = 4;
                                break;
                            case "NOTPAY":
                                consumerPayLogList.PayMark = 5;
                                break;
                            default:
                                break;
                        }
                        // The log is saved before the order is edited, so a failure while editing
                        // the order still leaves the updated log in place.
                        storePayLog.SaveEntity(consumerPayLogList.PayLogId, consumerPayLogList);
                        if (resourceModel.trade_state == "SUCCESS")
                        {
                            // Only a successful trade updates the order. It is set to PayMark 1
                            // with the WeChat payment mode and the pay log number as the payment
                            // reference.
                            ZJOrderInfoV2 order = new ZJOrderInfoV2(client);
                            order.EditOrder(new ReqEditOrder
                            {
                                OrderId = consumerPayLogList.OrderId,
                                CustomerId = consumerPayLogList.CustomerId,
                                PayMark = 1,
                                PaymentMode = "微信支付",
                                PaymentNo = consumerPayLogList.PayLogNo,
                            }, null, true);
                        }
                        Utils.WriteLog("consumerPayLog ==>>> " + consumerPayLogList.ToJson());
                    }                    

                    return new WxPayNotifyModel
                    {
                        code = "SUCCESS",
                        message = "成功"
                    };
                }

            }
            catch (Exception Ex)
            {
                Utils.Info("INFO", Ex.Message);
                throw;
            }

        }

        /// <summary>
        /// The argument is not read: every refund notification gets a SUCCESS reply.
        /// </summary>
        public WxPayNotifyModel WxRefundNotifyMessage(WxPaymentModel data)
        {

            return new WxPayNotifyModel
            {
                code = "SUCCESS",
                message = "成功"
            };
        }
    }
}
