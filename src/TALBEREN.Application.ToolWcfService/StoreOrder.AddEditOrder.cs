/*
 * Places and edits shop orders for a signed-in client through a remote order service, then keeps a
 * local copy of each order. AddOrder verifies the client and caches the result in the shared
 * client field. It then builds a signed request from the caller's data and the user's session,
 * decides which employee the order is credited to, loads the cart lines and an optional coupon
 * pre-settlement, and submits the order. After a successful submit it applies the coupons and
 * saves or refreshes the local order record, starting a delayed conversion task for new records.
 * EditOrderDetail verifies again on every call, resolves the employee the same way and sends a
 * signed edit request; on success it updates the matching local order.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolService.WisdomStore;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using System.Net.Http;
using zbs_Client_References;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// Returns a result whose Code, Msg, Data and Costtime describe the submit; most failures,
        /// including exceptions inside the main try, come back as error results rather than being
        /// thrown.
        /// </summary>
        public ResEntity<ResAddWinOrder> AddOrder(ReqAddStoreOrder data)
        {
            var resData = new ResEntity<ResAddWinOrder>().Create();

            // The verified client is kept in an instance field and reused while it is not null, so
            // a failed verification stored here makes later calls on the same instance fail the
            // same way.
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.Success)
            {
                resData.Error(this.client);
                return resData;
            }
            // The timer starts after verification, so Costtime does not include the verification
            // call.
            var timer = CommonHelper.TimerStart();
            try
            {

                var user = TjCommon.GetUser(this.client);
                // The machine code falls back to an empty string when the user or the user's
                // machine is missing.
                data.MachineEncode = user?.Machine?.EnCode ?? "";
                var reqData = new ReqAddWinOrder();
                
                 
                if (data != null)
                {
                    data.Mapper(ref reqData);

                    // The accept block is mapped into its own WinAccept object and is attached
                    // only when present; cart ids are copied only when the list has items.
                    if (data.Accept.IsNotEmpty())
                    {
                        WinAccept accept = new();
                        data.Accept.Mapper(ref accept);
                        reqData.Accept = accept;
                    }
                    if (data.CartIds.IsNotEmptyList())
                    {
                        reqData.CartIds = data.CartIds;
                    }

                }

                // Normalises an empty employee id to an empty string before one of the branches
                // below overwrites it.
                reqData.CustomerEmployeeId = reqData.CustomerEmployeeId.IsNotEmpty() ? reqData.CustomerEmployeeId : "";
                // With a unique id, the inner-order flag decides whether the user's customer code
                // is checked against the InnerAccounts setting. Inner accounts, or every account
                // when the flag is off, are credited to the linked clerk. Other accounts under the
                // flag are credited to the customer itself. Without a unique id the customer is
                // credited and OrderFrom names the screen user.
                if (data.UniqueId.IsNotEmpty())
                {
                    if (Config.GetValue("InnerOrderOpenMark").ToBool())
                    {
                        var innerAccounts = Config.GetValue("InnerAccounts").ToString();
                        // Contains is a substring test on the raw setting text, so a customer code
                        // A1 also matches a setting holding A12.
                        if (user.CustomerEnCode.IsNotEmpty() && innerAccounts.Contains(user.CustomerEnCode))
                        {
                            var cccBLL = new ClientConsumerMainBLL();
                            // Takes the first clerk link found for this customer and open id; with
                            // no link the order is refused before anything is sent.
                            var clerkConsumer = cccBLL.GetResClerkConsumerList(new { CustomerId = user.CustomerId, OpenId = data.UniqueId }.ToJson()).FirstOrDefault();
                            if (clerkConsumer.IsEmpty())
                            {
                                resData.Code = EnumCode.Error;
                                resData.Msg = "请先关联专属顾问！";
                                return resData;
                            }
                            reqData.CustomerEmployeeId = clerkConsumer?.CustomerClerkId;
                            // OrderFrom becomes the consumer's nickname followed by the mobile
                            // number in full-width parentheses.
                            reqData.OrderFrom = $"{clerkConsumer.NickName}（{clerkConsumer.Mobile}）";
                        }
                        else
                        {
                            reqData.CustomerEmployeeId = user.CustomerId;
                        }
                    }
                    else
                    {
                        var cccBLL = new ClientConsumerMainBLL();
                        var clerkConsumer = cccBLL.GetResClerkConsumerList(new { CustomerId = user.CustomerId, OpenId = data.UniqueId }.ToJson()).FirstOrDefault();
                        if (clerkConsumer.IsEmpty())
                        {
                            resData.Code = EnumCode.Error;
                            resData.Msg = "请先关联专属顾问！";
                            return resData;
                        }
                        reqData.CustomerEmployeeId = clerkConsumer?.CustomerClerkId;
                        reqData.OrderFrom = $"{clerkConsumer.NickName}（{clerkConsumer.Mobile}）";
                    }
                }
                else
                {
                    reqData.CustomerEmployeeId = user?.CustomerId;
                    reqData.OrderFrom = $"大屏ID：{user?.Nickname}-{user?.UserName}";
                }
                // Sign is computed from Time, Device, UserId, VerId and OnlineMark. All five must
                // be set before the Sign line and left unchanged afterwards, or the signature no
                // longer matches the request.
                reqData.UserId = user.CustomerId;
                reqData.ParentCustomerEmployeeId = user.UserId;
                reqData.Device = 34;
                reqData.OnlineMark = user.Token;
                reqData.Time = TjCommon.Gettime("0", 6);
                reqData.VerId = "1";
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);

                // CartIds is set first and reqData's fields are then mapped onto the cart request,
                // which is used to fetch the cart lines that make up the order.
                ReqPlusCartList reqCartList = new() { CartIds = data.CartIds.ToList() };
                reqData.Mapper(ref reqCartList);



                var addMauldata = new ZJOrderInfo(this.client).GetCartList(reqCartList);
                // The order is only submitted when the cart fetch succeeds and returns at least
                // one line; otherwise the result carries a retry message and no data.
                if (addMauldata.Code == EnumCode.Success && addMauldata.Data.Count() > 0)
                {
                    // TotalCouponPrice stays zero unless coupons are given and the pre-settlement
                    // succeeds.
                    reqData.TotalCouponPrice = default(decimal);
                    if (data.CouponIds.IsNotEmptyList())
                    {
                        try
                        {
                            var preSettlement = new ZJOrderInfo(this.client).PreSettlementDiscount(data, this.client, true);
                            if (preSettlement.Code != EnumCode.Success)
                            {
                                resData.Data = default(ResAddWinOrder);
                                resData.Code = EnumCode.Error;
                                resData.Costtime = CommonHelper.TimerEnd(timer);
                                // The failure message adds a word when more than one coupon was
                                // sent, and an error with Code 1 from the pre-settlement replaces
                                // it entirely.
                                resData.Msg = $"提交失败，优惠券不可{(data.CouponIds.Count() > 1 ? "同时" : "")}使用！";
                                if (preSettlement.Data.Error.IsNotEmpty() && preSettlement.Data.Error.Code == 1)
                                {
                                    resData.Msg = preSettlement.Data.Error.Msg;
                                }
                                return resData;
                            }
                            reqData.TotalCouponPrice = preSettlement.Data?.DefaultAmount;
                        }
                        catch (Exception ex)
                        {
                            // An exception here is recorded with the request JSON appended, and
                            // Msg is then replaced with the fixed coupon message.
                            resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodInfo.GetCurrentMethod().Name);
                            resData.Code = EnumCode.Error;
                            resData.Msg = $"提交失败，优惠券不可叠加！";
                            resData.Costtime = CommonHelper.TimerEnd(timer);
                            return resData;
                        }
                    }
                    // Cart lines are merged into reqData by reference after the coupon total is
                    // set and before the order is submitted.
                    OwnDataConvert.GetReqAddWinOrder(addMauldata.Data.ToList(), ref reqData, this.client);



                    // On a failed submit the remote code and message are passed back and Data is
                    // cleared.
                    var dataRes = dataService.AddOrder(reqData);
                    resData.Data = dataRes.Data;
                    if (dataRes.Code != Code.Success)
                    {
                        resData.Data = default(ResAddWinOrder);
                        resData.Code = dataRes.Code;
                        resData.Msg = dataRes.Msg;
                        resData.Costtime = CommonHelper.TimerEnd(timer);
                        return resData;
                    }


                    #region 多条购物ID
                    // One order helper serves both the coupon call and the delayed conversion task
                    // below.
                    var odeclass = new ZJOrderInfo(this.client);
                    Utils.WriteLog($" Begin\t {MethodInfo.GetCurrentMethod().Name}" + "提交商城订单成功 1");
                    var resOrder = dataRes.Data.Success;

                    // Coupons are marked used against the new OrderId only after the order exists;
                    // a failure here is only logged and the order is still reported as submitted.
                    if (data.CouponIds.IsNotEmptyList())
                    {

                        ReqCouponModel reqCouponModel = new()
                        {
                            UniqueId = data.UniqueId,
                            CouponIds = data.CouponIds.ToList(),
                            OrderId = resOrder?.OrderId
                        };
                        try
                        {
                            odeclass.UseCouponTask(reqCouponModel, this.client);
                        }
                        catch (Exception ex)
                        {
                            Utils.WriteLog("WARN", MethodInfo.GetCurrentMethod().Name, data.ToJson() + "；client:" + this.client.ToJson() + $"；ErrMsg={ex.Message}");
                        }
                    }


                    // Everything from here to the end of the region maintains the local order
                    // copy; any exception is logged as a warning and does not change the success
                    // result.
                    try
                    {



                        Utils.WriteLog($" Begin\t {MethodInfo.GetCurrentMethod().Name}," + resOrder.ToJson() + ";同步Toc订单开始 1");

                        // The local record starts from the remote order result. It gets state 1
                        // and category 6, an accept type of 2 when none is given, and the user's
                        // customer id when the result has none.
                        ClientOrderTocEntity log = new();
                        resOrder.Mapper(ref log);
                        log.OrderState = 1;
                        log.CustomerEmployeeId = reqData.CustomerEmployeeId;
                        log.UniqueId = data.UniqueId ?? "";
                        if (log.CustomerId.IsEmpty())
                        {
                            log.CustomerId = user?.CustomerId ?? "";
                        }
                        log.AcceptType = data?.AcceptType ?? 2;

                        log.ParentCustomerId = "";
                        log.OrderCategory = 6;


                        // With no accept block, every address field is stored as an empty string
                        // rather than null.
                        if (data.Accept != null)
                        {
                            log.AcceptAddress = data.Accept.AcceptAddress ?? "";
                            log.AcceptCity = data.Accept.AcceptCity ?? "";
                            log.AcceptCounty = data.Accept.AcceptCounty ?? "";
                            log.AcceptMobile = data.Accept.AcceptMobile ?? "";
                            log.AcceptName = data.Accept.AcceptName ?? "";
                            log.AcceptProvince = data.Accept.AcceptProvince ?? "";
                            log.AcceptStreet = data.Accept.AcceptStreet ?? "";
                            if (log.OrderCategory == 1)
                            {
                                log.OrderFrom = $"来自云店{data.Accept.AcceptName}的订单";
                            }
                        }
                        else
                        {
                            log.AcceptAddress = "";
                            log.AcceptCity = "";
                            log.AcceptCounty = "";
                            log.AcceptMobile = "";
                            log.AcceptName = "";
                            log.AcceptProvince = "";
                            log.AcceptStreet = "";
                        }


                        Utils.WriteLog($" Begin\t {log.ToJson()}" + $";OrderId = {resOrder.OrderId}," + "同步Toc订单转存 2");
                        // Looks for an existing local record with the same order id, which decides
                        // between refreshing it and creating it.
                        var dataInfo = storeClientOrderTocIBLL.GetClientOrderTocEntityList(new { OrderID = resOrder.OrderId }.ToJson()).ToList().FirstOrDefault();
                        if (dataInfo != null && dataInfo.OrderId.IsNotEmpty())
                        {
                            Utils.WriteLog($" Begin\t {dataInfo.ToJson()},同步Toc订单转存 3 ");
                            // The stored record is mapped onto log, so its values overwrite the
                            // ones just built. The record is then saved together with its existing
                            // entry lines.
                            dataInfo.Mapper(ref log);
                            Utils.WriteLog($" Begin\t {dataInfo.ToJson()},同步Toc订单转存 4 类型转换完成 ");
                            var logDtl = storeClientOrderTocIBLL.GetClientOrderEntryTocEntityList(new { OrderID = resOrder.OrderId }.ToJson()).ToList();

                            Utils.WriteLog($" Begin\t {log.ToJson()},同步Toc订单转存 4,子集数量:{logDtl.Count()}");


                            storeClientOrderTocIBLL.SaveBatchStoreOrderToc(new List<ClientOrderTocEntity>() { log }, logDtl, true);
                            Utils.WriteLog($" Begin\t {MethodInfo.GetCurrentMethod().Name},同步Toc订单完成 5");
                        }
                        else
                        {
                            // A new record gets creation audit fields and is added. A background
                            // task then waits one second, runs the order conversion for this order
                            // id and logs once it ends. The response does not wait for that task.
                            log.CreateDate = DateTime.Now;
                            log.CreateUserId = user.UserId;
                            log.CreateUserName = user.EnCode;
                            log.EnabledMark = 1;
                            log.DeleteMark = 0;
                            storeClientOrderTocIBLL.AddOrder(log);
                            _ = Task.Run(() =>
                            {
                                Thread.Sleep(1000);
                                odeclass.RunTransfMailOrderToc(new ReqConversionOrder()
                                {
                                    ShopOrderId = resOrder.OrderId,
                                });

                            }).ContinueWith(a =>
                            {
                                Utils.WriteLog(MethodInfo.GetCurrentMethod().Name + ";" + data.ToJson() + "；client:" + this.client.ToJson() + $"；InfoMsg=StoreOrder 下单时同步订单");
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.WriteLog("WARN", MethodInfo.GetCurrentMethod().Name, data.ToJson() + "；client:" + this.client.ToJson() + $"；ErrMsg={ex.Message}");
                    }
                    #endregion
                    // Code comes from the cart fetch, which is Success on this path.
                    resData.Code = addMauldata.Code;
                    resData.Msg = "提交成功！";
                }
                else 
                {
                    resData.Msg = "提交失败，请重试！";
                    resData.Data = default(ResAddWinOrder);
                }
                Utils.WriteLog($"used {resData.Costtime}\t {MethodInfo.GetCurrentMethod().Name}\t{data.ToJson()}");
            }
            catch (Exception ex)
            {
                resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodInfo.GetCurrentMethod().Name);
            }
            resData.Costtime = CommonHelper.TimerEnd(timer);
            return resData;
        }







        
        /// <summary>
        /// Edits an existing order through the remote service, then updates the local copy's
        /// employee and unique id when the edit succeeds.
        /// </summary>
        public ResEntity EditOrderDetail(ReqWinEditOrder data)
        {
            ResEntity resData = new ResEntity().Create();
            // Verification runs on every call and overwrites the shared client field, so a later
            // AddOrder on the same instance reuses this result.
            this.client = new VerificationHelp().Verification2();
            if (this.client.Code != EnumCode.Success)
            {
                resData.Error(this.client);
                return resData;
            }
            var timer = CommonHelper.TimerStart();
            try
            {
                ReqWinEditOrder reqData = new ReqWinEditOrder();
                // Works on a mapped copy, so the signing fields below are set on reqData and not
                // on the caller's object.
                data.Mapper(ref reqData);
                var user = TjCommon.GetUser(this.client);
                // A unique id is required here, and its absence is rejected before any remote
                // call.
                if (data.UniqueId.IsEmpty())
                {
                    resData.Code = EnumCode.Error;
                    resData.Msg = "OpenId不能为空！";
                    return resData;
                }
                reqData.CustomerEmployeeId = reqData.CustomerEmployeeId.IsNotEmpty() ? reqData.CustomerEmployeeId : "";
                if (data.UniqueId.IsNotEmpty())
                {
                    // Follows the same crediting rules as AddOrder but reads the InnerOpenMark
                    // setting and looks up the clerk through the link list. OrderFrom is not set
                    // on this path.
                    if (Config.GetValue("InnerOpenMark").ToBool())
                    {
                        var innerAccounts = Config.GetValue("InnerAccounts").ToString();
                        if (user.CustomerEnCode.IsNotEmpty() && innerAccounts.Contains(user.CustomerEnCode))
                        {
                            var clerkConsumer = new ClientCustomerClerkConsumerLinkBLL().GetWcfPageList(null, new { CustomerId = user.CustomerId, OpenId = data.UniqueId }.ToJson()).FirstOrDefault();
                            if (clerkConsumer.IsEmpty())
                            {
                                resData.Code = EnumCode.Error;
                                resData.Msg = "请先关联专属顾问！";
                                return resData;
                            }
                            reqData.CustomerEmployeeId = clerkConsumer?.CustomerClerkId;
                        }
                        else
                        {
                            reqData.CustomerEmployeeId = user.CustomerId;
                        }
                    }
                    else
                    {
                        var clerkConsumer = new ClientCustomerClerkConsumerLinkBLL().GetWcfPageList(null, new { CustomerId = user.CustomerId, OpenId = data.UniqueId }.ToJson()).FirstOrDefault();
                        if (clerkConsumer.IsEmpty())
                        {
                            resData.Code = EnumCode.Error;
                            resData.Msg = "请先关联专属顾问！";
                            return resData;
                        }
                        reqData.CustomerEmployeeId = clerkConsumer?.CustomerClerkId;
                    }

                }
                else
                {
                    reqData.CustomerEmployeeId = user?.CustomerId;
                }
                reqData.UserId = user.CustomerId;
                reqData.ParentCustomerEmployeeId = user.UserId;
                reqData.Device = 34;
                reqData.OnlineMark = user.Token;
                reqData.Time = TjCommon.Gettime("0", 6);
                reqData.VerId = "1";
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);
                // The logged copy has OnlineMark and Sign blanked so that the token and signature
                // are not written to the log.
                ReqWinEditOrder logData = new ReqWinEditOrder();
                reqData.Mapper(ref logData);
                logData.OnlineMark = "";
                logData.Sign = "";
                Utils.WriteLog("INFO", MethodInfo.GetCurrentMethod().Name, logData.ToJson());
                // The remote code and message are passed straight back to the caller.
                var dataRes = dataService.EditOrderDetail(reqData);
                resData.Code = dataRes.Code;
                resData.Msg = dataRes.Msg;

                if (dataRes.Code == Code.Success)
                {
                    #region   Toc订单
                    // The local record is looked up by order id and the user's customer id. A
                    // missing record still yields Success, with an explanatory message.
                    var log = storeClientOrderTocIBLL.GetOrder(data.OrderId, user.CustomerId);
                    if (log == null)
                    {
                        resData.Code = EnumCode.Success;
                        resData.Msg = "没有找到您的Toc定单！";
                        return resData;
                    }
                    try
                    {
                        // Only the employee id and unique id are refreshed before the record is
                        // re-enabled through EnabledOrder.
                        if (log.CustomerEmployeeId != reqData.CustomerEmployeeId)
                        {
                            log.CustomerEmployeeId = reqData.CustomerEmployeeId;
                        }
                        log.UniqueId = data.UniqueId;
                        storeClientOrderTocIBLL.EnabledOrder(log);
                        return resData;
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                    #endregion
                }
                resData.Costtime = CommonHelper.TimerEnd(timer);

                Utils.WriteLog($"used {resData.Costtime}\t {MethodInfo.GetCurrentMethod().Name} ");
            }
            catch (Exception ex)
            {
                resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodInfo.GetCurrentMethod().Name);
            }
            return resData;
        }
    }
}
