/*
 * Implements the order-related operations of IStoreOrder: creating an order from cart items with
 * optional coupons, editing order state, counting cart items, and reading a shop's payment
 * methods. Each operation first verifies the caller through VerificationHelp. If the result's Code
 * is not EnumCode.是, it returns that result. The order and cart operations then load the user with
 * TjCommon.GetUser, fill the request's identity fields and signature, and call dataService or
 * ZJOrderInfo. The instance field client holds the verification result between these steps.
 * Responses carry Costtime from a timer, and exceptions are recorded through res.Error together
 * with the request serialized to JSON.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreOrder : IStoreOrder
    {

        /// <summary>
        /// 新增采购订单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResAddWinOrder> AddOrderV1(ReqAddStoreOrder data)
        {
            var res = new ResEntity<ResAddWinOrder>().Create();
            // Unlike the other methods, verification runs here only while client is still null. A
            // client set by an earlier call on this instance is reused, though its Code is still
            // checked below.
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            // A failed verification is copied into res and returned before the timer starts, so no
            // Costtime is recorded on this path.
            if (client.Code != EnumCode.是)
            {
                res.Error(client);
                return res;
            }
            var timers = CommonHelper.TimerStart();
            try
            {
                #region DTREQ:AddOrder

                var user = TjCommon.GetUser(client);

                // When the user or its machine is missing, the null-conditional chain falls back
                // to an empty machine code.
                data.MachineEncode = user?.Machine?.EnCode ?? "";

                var reqdata = new ReqAddWinOrder();
                if (data != null)
                {
                    // Copies matching properties from the store request onto the upstream request.
                    // Accept is mapped on its own because it goes from OutAccept to WinAccept.
                    Learun.Util.Common.CommonMethod.Mapper<ReqAddWinOrder, ReqAddStoreOrder>(data, ref reqdata);
                    if (data.Accept.IsNotEmpty())
                    {
                        var _accept = new WinAccept();
                        Learun.Util.Common.CommonMethod.Mapper<WinAccept, OutAccept>(data.Accept, ref _accept);
                        reqdata.Accept = _accept;
                    }
                }
                
                // The identity fields come from the verified user: CustomerId becomes UserId,
                // user.UserId becomes ParentCustomerEmployeeId, and the machine id becomes
                // CustomerEmployeeId. Sign is computed last from Time, Device, UserId, VerId and
                // OnlineMark, so changing any of these after the signing step leaves a signature
                // that no longer matches.
                reqdata.UserId = user.CustomerId;
                reqdata.ParentCustomerEmployeeId = user.UserId;
                reqdata.CustomerEmployeeId = user?.Machine?.MachineId;
                reqdata.Device = 34;
                reqdata.OnlineMark = user.Token;
                reqdata.Time = TjCommon.Gettime();
                reqdata.VerId = "1";
                reqdata.Sign =ValidateHelper.GetOutSign(reqdata.Time, reqdata.Device, reqdata.UserId, reqdata.VerId, reqdata.OnlineMark);

                // The cart request starts with the chosen CartIds and then receives the signed
                // identity fields copied from reqdata, so the cart is read for the same user under
                // the same signature.
                var dataToitems = new ReqPlusCartList
                {
                    CartIds = data.CartIds.ToList()
                };
                Learun.Util.Common.CommonMethod.Mapper(reqdata, ref dataToitems);
                var cartlist = new ZJOrderInfo(client).GetCartList(dataToitems);
                // The order is created only when the cart lookup succeeds and returns at least one
                // item. Otherwise the else branch clears Data and sets a failure message.
                if (cartlist.Code == EnumCode.是 && cartlist.Data.Count() > 0)
                {
                    // The coupon total starts at 0, so an order without coupons carries no
                    // discount. With coupons, it becomes the pre-settlement's DefaultAmount, or
                    // null if that result has no Data.
                    reqdata.TotalCouponPrice = 0;
                    if (data.CouponIds.IsNotEmptyList())
                    {
                        try
                        {
                            // Pre-settlement checks the coupons before any order exists. A
                            // non-success result ends the call with a failure message, which gains
                            // "同时" when more than one coupon was given. The message is replaced by
                            // the upstream message when Error.Code is 1.
                            var settlementres = new ZJOrderInfo(client).PreSettlementDiscount(data, client, true);
                            if (settlementres.Code != EnumCode.是)
                            {
                                res.Data = null;
                                res.Code = EnumCode.否;
                                res.Costtime = CommonHelper.TimerEnd(timers);
                                res.Msg = "提交失败，优惠券不可" + (data.CouponIds.Count() > 1 ? "同时" : "") + "使用！";
                                if (settlementres.Data.Error.IsNotEmpty() && settlementres.Data.Error.Code == 1)
                                {
                                    res.Msg = settlementres.Data.Error.Msg;
                                }
                                return res;
                            }
                            reqdata.TotalCouponPrice = settlementres.Data?.DefaultAmount;
                        }
                        catch (Exception ex)
                        {
                            // Any exception during pre-settlement ends the call without creating
                            // an order. It is logged with the request JSON and reported with a
                            // fixed failure message.
                            res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                            res.Code = EnumCode.否;
                            res.Msg = "提交失败，优惠券不可叠加！";
                            res.Costtime = CommonHelper.TimerEnd(timers);
                            return res;
                        }

                    }

                    // Fills the order request from the cart items just read before sending it to
                    // dataService.AddOrder.
                    OwnDataConvert.GetReqAddWinOrder(cartlist.Data.ToList(), ref reqdata);
                    var ret = dataService.AddOrder(reqdata);

                    res.Data = ret.Data;
                    // ret.Code is compared with Code.是, a different enum from EnumCode. On
                    // failure, the upstream code and message are passed back and Data is cleared.
                    if (ret.Code != Code.是)
                    {
                        res.Data = null;
                        res.Code = ret.Code;
                        res.Msg = ret.Msg;
                        res.Costtime = CommonHelper.TimerEnd(timers);
                        return res;
                    }
                    // The new order's OrderId ties the coupon usage to this order.
                    var win = res.Data.Success;
                    if (data.CouponIds.IsNotEmptyList())
                    {
                        var wereq = new ReqCouponModel
                        {
                            UniqueId = data.UniqueId,
                            CouponIds = data.CouponIds.ToList(),
                            OrderId = win?.OrderId
                        };
                        try
                        {
                            // Coupons are marked as used only after the order exists. An exception
                            // here is recorded through res.Error, but Code and Msg are assigned
                            // again right after, so the call still reports success.
                            new ZJOrderInfo(client).UseCouponTask(wereq, client);
                        }
                        catch (Exception ex)
                        {
                            res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                        }
                    }
                    // Takes the cart lookup's code, which is always EnumCode.是 on this branch.
                    res.Code = cartlist.Code;
                    res.Msg = "提交成功！";
                }
                else
                {
                    res.Msg = "提交失败，请重试！";
                    res.Data = null;
                }
                #endregion

                res.Costtime = CommonHelper.TimerEnd(timers);
                // Logs the elapsed time, the method name and the request JSON after both the
                // success and failure branches.
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + "\t" + data.ToJson());
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 编辑订单 支付状态、订单取消、完成、删除
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResEditOrder> EditOrder(ReqWinEditOrder data)
        {
            var res = new ResEntity<ResEditOrder>().Create();
            // Verification runs on every call here and replaces whatever client held before.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.是)
            {
                res.Error(client);
                return res;
            }
            var timers = CommonHelper.TimerStart();
            try
            {
                #region DTREQ:EditOrder
                // reqdata is the same object as data, so the identity and Sign fields are written
                // onto the caller's request.
                var reqdata = data;
                var user = TjCommon.GetUser(client);
                reqdata.UserId = user.CustomerId;
                reqdata.ParentCustomerEmployeeId = user.UserId;
                reqdata.CustomerEmployeeId = user?.Machine?.MachineId;
                reqdata.Device = 34;
                reqdata.OnlineMark = user.Token;
                reqdata.Time = TjCommon.Gettime();
                reqdata.VerId = "1";
                reqdata.Sign = ValidateHelper.GetOutSign(reqdata.Time, reqdata.Device, reqdata.UserId, reqdata.VerId, reqdata.OnlineMark);
                // The upstream edit comes first. The local order record is only touched when that
                // edit returns Code.是.
                var resdata = dataService.EditOrder(reqdata);
                res.Data = null;
                res.Code = resdata.Code;
                res.Msg = resdata.Msg;
                if (resdata.Code == Code.是)
                {
                    // Looks up the local order by OrderId, customer and UniqueId. If none exists,
                    // the call reports EnumCode.是 with a fixed message and returns without
                    // Costtime.
                    var cmdata = storeClientOrderTocIBLL.GetOrder(data.OrderId, user.CustomerId, data?.UniqueId);
                    if (cmdata == null)
                    {
                        res.Code = EnumCode.是;
                        res.Msg = "平台微订单已取消";
                        return res;
                    }
                    try
                    {
                        // Each mark equal to 1 updates its own state and date and saves through
                        // EnabledOrder, so a request with several marks saves the record once per
                        // mark. The order is payment (PaymentState 3), then completion (OrderState
                        // 3), then express (ExpressState 2), then cancellation.
                        if (data.PayMark == 1)
                        {
                            cmdata.PaymentState = 3;
                            cmdata.PaymentDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(cmdata);
                        }
                        if (data.CompleteMark == 1)
                        {
                            cmdata.OrderState = 3;
                            cmdata.CompleteDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(cmdata);
                        }
                        if (data.ExpressMark == 1)
                        {
                            cmdata.ExpressState = 2;
                            cmdata.ExpressDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(cmdata);
                        }

                        if (data.EnabledMark == 1)
                        {
                            // Cancellation sets OrderState 4 and EnabledMark 0 and puts an empty
                            // ResEditOrder into Data.
                            cmdata.OrderState = 4;
                            cmdata.EnabledDate = DateTime.Now;
                            cmdata.EnabledMark = 0;
                            storeClientOrderTocIBLL.EnabledOrder(cmdata);
                            var result = new ResEditOrder();
                            res.Data = result;
                        }
                        // Deletion applies only to an order already disabled or in OrderState 4,
                        // including one cancelled by the same request just above. It returns
                        // early, skipping the copy of resdata.Data, Costtime and the timing log.
                        if (data.DeleteMark == 1 && (cmdata.EnabledMark == 0 || cmdata.OrderState == 4))
                        {
                            cmdata.DeleteMark = 1;
                            cmdata.DeleteDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(cmdata);
                            return res;
                        }
                    }
                    catch (Exception)
                    {

                    }
                    // Also reached when the local update throws, since the catch above ignores the
                    // exception. Data then holds the upstream result, and Code and Msg still come
                    // from upstream.
                    res.Data = resdata.Data;
                }
                #endregion
                res.Costtime = CommonHelper.TimerEnd(timers);
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取购物车数量
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<int> GetCartNums(ReqPlusCartList data)
        {
            var res = new ResValueEntity<int>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.是)
            {
                res.Error(client);
                return res;
            }
            var timers = CommonHelper.TimerStart();
            try
            {
                #region DTREQ:GetCartNums

                var reqdata = new ReqGetWinCartList();
                if (data != null)
                {
                    // Copies matching fields from the cart request. CartIds are converted to an
                    // array only when the list is not empty.
                    Learun.Util.Common.CommonMethod.Mapper(data, ref reqdata);
                    if (data.CartIds.IsNotEmptyList())
                    {
                        reqdata.CartIds = data.CartIds.ToArray();
                    }
                }
                var user = TjCommon.GetUser(client);
                reqdata.UserId = user.CustomerId;
                reqdata.ParentCustomerEmployeeId = user.UserId;
                reqdata.CustomerEmployeeId = user?.Machine?.MachineId;
                // For client AppId "31", a request without UniqueId is rejected with a message
                // naming OpenId. The check reads data directly and runs after the user lookup.
                if (data.UniqueId.IsEmpty() && client.AppId == "31")
                {
                    res.Code = EnumCode.否;
                    res.Msg = "OpenId不能为空！";
                    return res;
                }

                reqdata.Device = 34;
                reqdata.OnlineMark = user.Token;
                reqdata.Time = TjCommon.Gettime();
                reqdata.VerId = "1";
                reqdata.Sign = ValidateHelper.GetOutSign(reqdata.Time, reqdata.Device, reqdata.UserId, reqdata.VerId, reqdata.OnlineMark);
                var resdata = dataService.GetCartNums(reqdata);
                Utils.WriteLog(" End\t\t " + MethodBase.GetCurrentMethod().Name + " 2");
                res.Data = null;
                // Data is copied only on success, while Code and Msg always come from the upstream
                // result. For example, a failed upstream call yields null Data with the upstream
                // message.
                if (resdata.Code == Code.是)
                {
                    res.Data = resdata.Data;
                }
                res.Code = resdata.Code;
                res.Msg = resdata.Msg;
                #endregion
                res.Costtime = CommonHelper.TimerEnd(timers);
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取客户店铺支持收款方式 - 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResCustomerPayCategoryModel> CustomerShopPayCategory(ReqCustomerWinPayCategory data)
        {
            var res = new ResEntity<ResCustomerPayCategoryModel>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.是)
            {
                res.Error(client);
                return res;
            }
            var timers = CommonHelper.TimerStart();
            // res is replaced entirely by the ZJOrderInfo result, so the object created above is
            // only used for a failed verification. No exception handling wraps this call.
            res = new ZJOrderInfo(client).GetCustomerShopPayCategory(data);
            res.Costtime = CommonHelper.TimerEnd(timers);
            return res;
        }

        /// <summary>
        /// 获取客户店铺支持收款方式列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResCustomerPayCategoryModel>> CustomerShopPayCategoryList(WcfBaseEntity data)
        {
            var res = new ResEntity<List<ResCustomerPayCategoryModel>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.是)
            {
                res.Error(client);
                return res;
            }
            var timers = CommonHelper.TimerStart();
            var user = TjCommon.GetUser(client);
            var cominfo = new ZJCommonInfo(client);
            // Reads the app skin configured for the user's shop, passing the CustomerId as ShopId
            // in a JSON string.
            var config = cominfo.GetResCustomerAPPSkin(new { ShopId = user.CustomerId }.ToJson(), client, true);
            if (config != null)
            {
                // Within that skin, the first detail whose ScenesId is "ShopPayInfo" takes
                // precedence over the shop's normal list. It is returned as a single enabled
                // payment entry with Category 3, the detail id as its id, SkinValue as the image
                // URL and a fixed title.
                var skinDetail = cominfo.GetResAPPSkinDetails(null, new { APPSkinId = config?.APPSkinId }.ToJson()).Where(t => t.ScenesId == "ShopPayInfo").FirstOrDefault();
                if (skinDetail.IsNotEmpty())
                {
                    var dtmode = new ResCustomerPayCategoryModel { Category = 3, CustomerShopPayCategoryId = skinDetail.APPSkinDetailId, PayImgUrl = skinDetail.SkinValue, PayTitle = "微信收款码", SortCode = 1, BankCategory = 0, EnabledMark = 1 };
                    res.Data = new List<ResCustomerPayCategoryModel> { dtmode };
                    res.Costtime = CommonHelper.TimerEnd(timers);
                    return res;
                }
            }
            // With no skin config, or no matching detail, the result falls back to the shop's
            // payment category list from ZJOrderInfo. Only Costtime is set here.
            res = new ZJOrderInfo(client).GetCustomerShopPayCategoryList();
            res.Costtime = CommonHelper.TimerEnd(timers);
            return res;
        }
    }
}
