/*
 * Sends WeChat Pay refund requests and refund-status queries for the calling customer, and writes
 * a temporary order-state flag to the cache. Both refund methods first call getWxPay, which
 * verifies the caller, finds the customer's app record and loads that app's merchant credentials.
 * Those credentials are copied onto the request input before it goes to the payment client. The
 * client's error code then decides whether the result carries an error message or the payment
 * response.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Learun.Cache.Base;
using Learun.DataBase.Repository;
using Learun.Util;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Learun.Cache.Factory;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using WeChatThirdPartyService.WXPayment;
using Learun.Application.Base.SystemModule;
using evrador_Client_References;
using evrador_Client_References.ICyteVexOrderApiServiceReference;
using Learun.Application.TwoDevelopment;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// Static, so every StoreOrder instance shares one cache handle from the factory;
        /// UpOrderStateTemp writes through it.
        /// </summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        public static IOrderApi dataService = null;
        public static DataCenter dataCenter = null;
        public static StoreClientOrderTocIBLL storeClientOrderTocIBLL = null;
        /// <summary>
        /// 售后申请
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<ResEntity<Learun.Util.WXPayment.WxPayRefundOutput>> WxPayRefund(Learun.Util.WXPayment.WxPayRefundInput data)
        {
            // Only the failure branches set Code and Costtime, so a successful refund keeps the
            // values Create() gave the result.
            ResEntity<Learun.Util.WXPayment.WxPayRefundOutput> result = new ResEntity<Learun.Util.WXPayment.WxPayRefundOutput>().Create();
            var watch = CommonHelper.TimerStart();

            var modelPay = getWxPay();
            if (modelPay == null)
            {
                result.Code = EnumCode.Error;
                result.Msg = "支付信息不存在";
                result.Costtime = CommonHelper.TimerEnd(watch);
                return result;
            }
            // A null input is replaced rather than rejected, so the payment call still receives
            // the merchant credentials when the caller sends nothing.
            if (data == null)
            {
                data = new Learun.Util.WXPayment.WxPayRefundInput();
            }
            // Credentials always come from the stored pay record and overwrite any merchant id,
            // key or serial number the caller supplied.
            data.MerchantId = modelPay.MerchantId;
            data.PrivateKey = modelPay.PrivateKey;
            data.SerialNo = modelPay.SerialNo;


            var returnRes = await _WXPayment.Refund(data);

            // A non-empty code from the payment client marks failure, and its message is passed on
            // as Msg.
            if (!string.IsNullOrEmpty(returnRes.code))
            {
                result.Code = EnumCode.Error;
                result.Msg = returnRes.message;
                result.Costtime = CommonHelper.TimerEnd(watch);
                return result;
            }
            result.Data = returnRes;
            return result;
        }

        /// <summary>
        /// 售后申请查询
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<ResEntity<Learun.Util.WXPayment.QueryRefundOutput>> QueryWxPayRefund(Learun.Util.WXPayment.QueryWxPayRefundInput data)
        {
            ResEntity<Learun.Util.WXPayment.QueryRefundOutput> result = new ResEntity<Learun.Util.WXPayment.QueryRefundOutput>().Create();
            var watch = CommonHelper.TimerStart();


            var modelPay = getWxPay();
            if (modelPay == null)
            {
                result.Code = EnumCode.Error;
                result.Msg = "支付信息不存在";
                result.Costtime = CommonHelper.TimerEnd(watch);
                return result;
            }
            if (data == null)
            {
                data = new Learun.Util.WXPayment.QueryWxPayRefundInput();
            }
            data.MerchantId = modelPay.MerchantId;
            data.PrivateKey = modelPay.PrivateKey;
            data.SerialNo = modelPay.SerialNo;


            var returnRes = await _WXPayment.QueryRefund(data);
            // The serialized response is logged before it is checked, so failed and successful
            // queries are both recorded.
            Learun.Util.Utils.Info("INFO", "QueryRefund ==>>> " + JsonConvert.SerializeObject(returnRes));
            if (!string.IsNullOrEmpty(returnRes.code))
            {
                result.Code = EnumCode.Error;
                result.Msg = returnRes.message;
                result.Costtime = CommonHelper.TimerEnd(watch);
                return result;
            }
            result.Data = returnRes;
            return result;
        }

        /// <summary>
        /// Returns null when verification fails, when the customer has no app record, or when that
        /// app has no pay record. Callers cannot tell these cases apart and report each one as
        /// missing payment information.
        /// </summary>
        private Learun.Util.WXPayment.WXPayModel getWxPay()
        {
            //认证
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.OK)
            {
                return null;
            }
            var ClientInfo = TjCommon.GetUser(client);
            var appMail = new ZJCommonInfo(client).GetCustomerAPPMainModel(new StoreBaseEntity
            {
                CustomerId = ClientInfo.CustomerId
            }, null);

            if (appMail.Code != EnumCode.OK || appMail.Data.IsEmpty())
            {
                return null;
            }

            // The filter object is serialized to JSON for GetList. If several pay records share
            // the app id, only the first one returned is used.
            var wxPayinfo = new StoreWxPayinfoBLL().GetList(new
            {
                APPMainId = appMail.Data.APPMainId
            }.ToJson()).ToList().FirstOrDefault();
            if(wxPayinfo == null)
            {
                return null;
            }

            // Maps the stored field names onto the payment model: MchId becomes MerchantId,
            // SecretKey becomes PrivateKey, and SerialNo keeps its name.
            return new Learun.Util.WXPayment.WXPayModel
            {
                MerchantId = wxPayinfo.MchId,
                PrivateKey = wxPayinfo.SecretKey,
                SerialNo = wxPayinfo.SerialNo,
            };
        }

        /// <summary>
        /// 临时使用，更新订单状态到Redis
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity UpOrderStateTemp(ReqEditOrder data)
        {
            ResEntity result = new ResEntity();
            //认证
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.OK)
            {
                // When verification fails, the caller gets null here instead of a result entity.
                return null;
            }
            var ClientInfo = TjCommon.GetUser(client);
            try
            {
                if (data.OrderId.IsNotEmpty())
                {
                    // The key is built per customer and order. For example, customer code C01 and
                    // order 1001 give ToolWcfService_StoreOrder_OrderState_C01_1001. The value "3"
                    // expires two days after the write.
                    string redisKeys = "ToolWcfService_StoreOrder_OrderState_" + ClientInfo.CustomerEnCode + "_" + data.OrderId;
                    redisCache.WriteCache<string>("3", redisKeys, DateTime.Now.AddDays(2));//临时写入redis，用于给 购物车下单

                }
                else
                {
                    result.Msg = "参数缺失，更新失败！";
                    return result;
                }

            }
            catch (Exception ex)
            {
                // The exception message and the serialized input go into the result, so the caller
                // receives a result instead of an exception.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()),
                    System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
    }
}
