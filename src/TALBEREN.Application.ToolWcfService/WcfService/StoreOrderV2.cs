/*
 * Provides order service operations that check the caller's credentials, stamp each request with
 * the caller's identity and a signature, pass it to the remote order API held in `dataService`,
 * and wrap the reply in a response envelope with elapsed time. Every public method first stores a
 * verification result in the shared `client` field and stops early if it is not successful.
 * AddOrderV1 loads the selected cart items, checks that the coupons can be combined, creates the
 * order and then consumes the coupons. EditOrder forwards the edit and then copies payment,
 * completion, shipping, cancel and delete flags onto the locally stored order. The other methods
 * return a cart count and the shop's payment methods.
 */
namespace TALBEREN.Application.ToolWcfService
{
    using Learun.Util;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Learun.DataBase.Repository;
    using System.Linq;
    using System.Reflection;
    using System.Diagnostics;
    using System.ServiceModel;
    using TALBEREN.Application.ToolEntity;
    using TALBEREN.Application.ToolWcfService.Common.Help;
    using TALBEREN.Application.ToolWcfService.Common;
    using Learun.Cache.Factory;
    using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
    using evrador_Client_References.ICyteVexOrderApiServiceReference;

    /// <summary>
    /// 描 述：订单信息
    /// </summary>
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        // 校验接口


        public ResEntity<ResAddWinOrder> AddOrderV1(TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqAddStoreOrder data)
        {
            // The envelope is created before verification so that a failed check can be returned
            // in it.
            var res = new ResEntity<ResAddWinOrder>().Create();
            // Unlike the other methods, verification runs here only when `client` is still null,
            // so a result already stored on this instance is reused.
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            Stopwatch s = CommonHelper.TimerStart();
            try
            {
                var userMsg = TjCommon.GetUser(client);
                // Falls back to an empty machine code when the user or the machine is missing.
                data.MachineEncode = userMsg?.Machine?.EnCode ?? "";
                //先请求购物车
                var m = new ReqAddWinOrder();
                if (data != null)
                {
                    // Copies matching fields from the incoming request into the remote request;
                    // the accept part is mapped into a separate WinAccept object only when it is
                    // present.
                    data.Mapper(ref m);
                    if (data.Accept.IsNotEmpty())
                    {
                        var accept = new WinAccept();
                        data.Accept.Mapper(ref accept);
                        m.Accept = accept;
                    }
                }
                // The identity fields must all be set before Sign is computed, because the
                // signature covers time, device, user id, version and online mark; changing any of
                // these later would leave the signature stale.
                m.UserId = userMsg.CustomerId;
                m.ParentCustomerEmployeeId = userMsg.UserId;
                m.CustomerEmployeeId = userMsg?.Machine?.MachineId;
                m.Device = (int)EnumDevice.wcf;
                m.OnlineMark = userMsg.Token;
                m.Time = TjCommon.Gettime("0", 6);
                m.VerId = "1";
                m.Sign = ValidateHelper.GetOutSign(m.Time, m.Device, m.UserId, m.VerId, m.OnlineMark);
                // The cart query carries only the chosen cart ids, and the mapping below copies
                // the signed identity fields from `m` into it.
                var reqGetList = new ToolEntity.WisdomStoreWcfService.ReqPlusCartList { CartIds = data.CartIds.ToList() };
                m.Mapper(ref reqGetList);
                var cartlist = new ZJOrderInfoV2(client).GetCartList(reqGetList, null);
                // The order is created only when the cart lookup succeeds and returns at least one
                // item; otherwise the code keeps its initial value and "提交失败，请重试！" is returned.
                if (cartlist.Code == EnumCode.成功 && cartlist.Data.Count() > 0)
                {
                    // Reset to zero so that an order without coupons carries no discount.
                    m.TotalCouponPrice = 0;
                    if (data.CouponIds.IsNotEmptyList())
                    {
                        //判断叠加可用性
                        try
                        {
                            var ztModel = new ZJOrderInfoV2(client).PreSettlementDiscount(data, client, true);
                            #region 判断优惠券可叠加性
                            if (ztModel.Code != EnumCode.成功)
                            {
                                res.Data = null;
                                res.Code = EnumCode.失败;
                                res.Costtime = CommonHelper.TimerEnd(s);
                                // "同时" is inserted only when more than one coupon is sent: two
                                // coupon ids give "…不可同时使用！" and one gives "…不可使用！".
                                res.Msg = $"提交失败，优惠券不可{(data.CouponIds.Count() > 1 ? "同时" : "")}使用！";
                                //返回优惠券不可叠加
                                if (ztModel.Data.Error.IsNotEmpty() && ztModel.Data.Error.Code == (int)EnumCode.失败)
                                    res.Msg = ztModel.Data.Error.Msg;
                                return res;
                            }
                            #endregion

                            // The discount computed in pre-settlement becomes the order's total
                            // coupon price; it is null if that result has no data.
                            m.TotalCouponPrice = ztModel.Data?.DefaultAmount;
                        }
                        catch (Exception e)
                        {
                            // Any exception during the coupon check is reported as coupons that
                            // cannot be combined, and no order is created.
                            res.Error(new Exception($"{e.Message};ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
                            res.Code = EnumCode.失败;
                            res.Msg = $"提交失败，优惠券不可叠加！";
                            res.Costtime = CommonHelper.TimerEnd(s);
                            return res;
                        }
                    }

                    // Fills the order request from the cart items before it is sent.
                    OwnDataConvertV2.GetReqAddWinOrder(cartlist.Data.ToList(), ref m);
                    var output = dataService.AddOrder(m);
                    // Data is copied before the code check and cleared again if the remote call
                    // fails, with the remote code and message passed back.
                    res.Data = output.Data;
                    if (output.Code != evrador_Client_References.ICyteVexOrderApiServiceReference.Code.成功)
                    {
                        res.Data = null;
                        res.Code = output.Code;
                        res.Msg = output.Msg;
                        res.Costtime = CommonHelper.TimerEnd(s);
                        return res;
                    }
                    // The success part supplies the new OrderId that the coupon-use request needs.
                    var resAddWinOrder = res.Data.Success;
                    //使用券
                    if (data.CouponIds.IsNotEmptyList())
                    {
                        // Coupons are consumed only after the order exists.
                        var m2 = new ReqCouponModel
                        {
                            UniqueId = data.UniqueId,
                            CouponIds = data.CouponIds.ToList(),
                            OrderId = resAddWinOrder?.OrderId
                        };
                        try
                        {
                            new ZJOrderInfoV2(client).UseCouponTask(m2, client);
                        }
                        catch (Exception e)
                        {
                            // A coupon-use failure is recorded but does not abort the request; the
                            // code and message assigned below replace whatever the error call set,
                            // so the order is still reported as submitted.
                            res.Error(new Exception($"{e.Message};ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
                        }
                    }
                    // Always the success code here, because this branch requires a successful cart
                    // lookup.
                    res.Code = cartlist.Code;
                    res.Msg = "提交成功！";
                }
                else
                {
                    res.Msg = "提交失败，请重试！";
                    res.Data = null;
                }

                // Timing and logging run on both the submitted path and the empty-cart path, but
                // not in the outer catch.
                res.Costtime = CommonHelper.TimerEnd(s);
                Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name}\t{data.ToJson()}");
            }
            catch (Exception e)
            {
                res.Error(new Exception($"{e.Message};ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        public ResEntity<ResEditOrder> EditOrder(ReqWinEditOrder data)
        {
            var res = new ResEntity<ResEditOrder>().Create();
            // Verification runs again on every call.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            Stopwatch s = CommonHelper.TimerStart();
            try
            {
                // `m` is the caller's own request object, so the identity fields and signature are
                // written into `data` itself.
                var m = data;
                var userMsg = TjCommon.GetUser(client);
                m.UserId = userMsg.CustomerId;
                m.ParentCustomerEmployeeId = userMsg.UserId;
                m.CustomerEmployeeId = userMsg?.Machine?.MachineId;
                m.Device = (int)EnumDevice.wcf;
                m.OnlineMark = userMsg.Token;
                m.Time = TjCommon.Gettime("0", 6);
                m.VerId = "1";
                m.Sign = ValidateHelper.GetOutSign(m.Time, m.Device, m.UserId, m.VerId, m.OnlineMark);
                var output = dataService.EditOrder(m);
                // Data starts as null, while the remote code and message are passed through
                // whatever the outcome.
                res.Data = null;
                res.Code = output.Code;
                res.Msg = output.Msg;
                if (output.Code == evrador_Client_References.ICyteVexOrderApiServiceReference.Code.成功)
                {
                    // Looks up the locally stored copy by order id, customer id and unique id.
                    var talberenOrder = storeClientOrderTocIBLL.GetOrder(data.OrderId, userMsg.CustomerId, data?.UniqueId);
                    if (talberenOrder == null)
                    {
                        // With no local copy, the call reports success and returns early, without
                        // Costtime or a log entry.
                        res.Code = EnumCode.成功;
                        res.Msg = "平台微订单已取消";
                        return res;
                    }
                    else
                    {
                        //异常不影响微信操作
                        try
                        {
                            // Each flag is checked separately, so one call can apply several
                            // changes, each saved by its own EnabledOrder call; for example, a
                            // request with both PayMark 支付 and ExpressMark 发货 saves twice.
                            if (data.PayMark == (int)EnumPayMark.支付)
                            {
                                talberenOrder.PaymentState = (int)EnumPaymentState.已付款;
                                talberenOrder.PaymentDate = DateTime.Now;
                                storeClientOrderTocIBLL.EnabledOrder(talberenOrder);
                            }
                            if (data.CompleteMark == (int)EnumCompleteMark.完成)
                            {
                                talberenOrder.OrderState = (int)EnumOrderState.已完成;
                                talberenOrder.CompleteDate = DateTime.Now;
                                storeClientOrderTocIBLL.EnabledOrder(talberenOrder);
                            }
                            if (data.ExpressMark == (int)EnumExpressMark.发货)
                            {
                                talberenOrder.ExpressState = (int)EnumExpressState.已发货;
                                talberenOrder.ExpressDate = DateTime.Now;
                                storeClientOrderTocIBLL.EnabledOrder(talberenOrder);
                            }
                            if (data.EnabledMark == (int)EnumEnabledMark.取消)
                            {
                                talberenOrder.OrderState = (int)EnumOrderState.已取消;
                                talberenOrder.EnabledDate = DateTime.Now;
                                // Cancelling also sets a placeholder result, which the remote data
                                // replaces later unless the delete branch returns first.
                                talberenOrder.EnabledMark = (int)EnumEnabledMark.未删除;
                                storeClientOrderTocIBLL.EnabledOrder(talberenOrder);
                                res.Data = new ResEditOrder();
                            }
                            // Deletion is accepted only for an order that is already disabled or
                            // cancelled; because the cancel step sets the state first, a cancel
                            // and a delete in the same call both take effect.
                            if (data.DeleteMark == (int)EnumDeleteMark.删除 && (talberenOrder.EnabledMark == (int)EnumEnabledMark.已删除 || talberenOrder.OrderState == (int)EnumOrderState.已取消))
                            {
                                talberenOrder.DeleteMark = (int)EnumDeleteMark.已删除;
                                talberenOrder.DeleteDate = DateTime.Now;
                                storeClientOrderTocIBLL.EnabledOrder(talberenOrder);
                                // This return skips copying the remote data, the timing and the
                                // log, leaving Data null or the placeholder from the cancel step.
                                return res;
                            }
                        }
                        catch (Exception) { }

                        // Reached even when a local update threw, because those exceptions are
                        // swallowed above.
                        res.Data = output.Data;
                    }
                }
                res.Costtime = CommonHelper.TimerEnd(s);
                Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} ");
            }
            catch (Exception e)
            {
                res.Error(new Exception($"{e.Message};ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }

        public ResValueEntity<int> GetCartNums(TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqPlusCartList data)
        {
            var res = new ResValueEntity<int>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            Stopwatch s = CommonHelper.TimerStart();
            try
            {
                var m = new ReqGetWinCartList();
                if (data != null)
                {
                    data.Mapper(ref m);
                    // Cart ids are copied into the request as an array only when the list is not
                    // empty.
                    if (data.CartIds.IsNotEmptyList()) m.CartIds = data.CartIds.ToArray();
                }
                var userMsg = TjCommon.GetUser(client);
                m.UserId = userMsg.CustomerId;
                m.ParentCustomerEmployeeId = userMsg.UserId;
                m.CustomerEmployeeId = userMsg?.Machine?.MachineId;
                //微信支付号
                if (data.UniqueId.IsEmpty() && client.AppId == ((int)EnumAppId.微信小程序).ToString())
                {
                    res.Code = EnumCode.失败;
                    res.Msg = $"OpenId不能为空！";
                    return res;
                }
                m.Device = (int)EnumDevice.wcf;
                m.OnlineMark = userMsg.Token;
                m.Time = TjCommon.Gettime("0", 6);
                m.VerId = "1";
                m.Sign = ValidateHelper.GetOutSign(m.Time, m.Device, m.UserId, m.VerId, m.OnlineMark);
                var res0 = dataService.GetCartNums(m);
                Utils.WriteLog($" End\t\t {MethodBase.GetCurrentMethod().Name} 2");

                res.Data = null;
                // The count is copied only when the remote call succeeds, while its code and
                // message are always passed back.
                if (res0.Code == evrador_Client_References.ICyteVexOrderApiServiceReference.Code.成功)
                    res.Data = res0.Data;
                res.Code = res0.Code;
                res.Msg = res0.Msg;
                res.Costtime = CommonHelper.TimerEnd(s);
                Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} ");
            }
            catch (Exception e)
            {
                res.Error(new Exception($"{e.Message};ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        #region 客户收款方式
        public ResEntity<ToolEntity.WisdomStoreWcfService.ResCustomerPayCategoryModel> CustomerShopPayCategory(ReqCustomerWinPayCategory data)
        {
            var res = new ResEntity<ToolEntity.WisdomStoreWcfService.ResCustomerPayCategoryModel>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            Stopwatch s = CommonHelper.TimerStart();
            // The helper's response replaces the whole envelope, and only the elapsed time is
            // added afterwards.
            res = new ZJOrderInfoV2(client).GetCustomerShopPayCategory(data);

            res.Costtime = CommonHelper.TimerEnd(s);
            return res;
        }

        public ResEntity<List<ToolEntity.WisdomStoreWcfService.ResCustomerPayCategoryModel>> CustomerShopPayCategoryList(WcfBaseEntity data)
        {
            var res = new ResEntity<List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCustomerPayCategoryModel>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            Stopwatch s = CommonHelper.TimerStart();
            var user = TjCommon.GetUser(client);
            var comonB = new ZJCommonInfo(client);
            //第一步：获取皮肤数据
            var customerskin = comonB.GetResCustomerAPPSkin(new { CustomerId = user.CustomerId }.ToJson(), (client), true);
            if (customerskin != null)
            {
                // Takes the first skin detail whose scene is "ShopPayInfo".
                var appskindetail = comonB.GetResAPPSkinDetails(null, new { APPSkinId = customerskin?.APPSkinId }.ToJson(), null).Where(t => t.ScenesId == "ShopPayInfo").FirstOrDefault();
                // When such a detail exists, a single WeChat entry is built from it, with the
                // detail id as the entry id and SkinValue as the image, and the remote
                // payment-method list is not queried.
                if (appskindetail.IsNotEmpty())
                {
                    var payCategory = new TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCustomerPayCategoryModel
                    {
                        Category = (int)EnumPayCategory.微信支付,
                        CustomerShopPayCategoryId = appskindetail.APPSkinDetailId,
                        PayImgUrl = appskindetail.SkinValue,
                        PayTitle = $"微信收款码",
                        SortCode = 1,
                        BankCategory = (int)EnumBankCategory.国有银行,
                        EnabledMark = (int)EnumEnabledMark.正常,
                    };
                    res.Data = new List<ToolEntity.WisdomStoreWcfService.ResCustomerPayCategoryModel>
                    {
                        payCategory
                    };
                    res.Costtime = CommonHelper.TimerEnd(s);
                    return res;
                }
            }
            // Used when the customer has no skin or the skin has no "ShopPayInfo" detail, and it
            // replaces the whole envelope.
            res = new ZJOrderInfoV2(client).GetCustomerShopPayCategoryList(null);
            res.Costtime = CommonHelper.TimerEnd(s);
            return res;
        }
        #endregion
    }
}
