/*
 * Places and edits store orders for a verified client through a remote order service, then mirrors
 * each result into a local Toc order table. AddOrder checks the client key and business hours,
 * builds a signed request from the incoming data and the user, and picks the employee the order is
 * credited to. It then loads the cart, pre-settles any coupons, submits the order, applies the
 * coupons and updates or inserts the local copy. EditOrderDetail does the same key check and
 * signing, forwards the edit, and on success rewrites the local record's employee and unique id.
 * Both methods share the client, dataService and storeClientOrderTocIBLL fields.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.ServiceModel;
using evrador_Client_References.ICyteVexOrderApiServiceReference;
using System.Transactions;
using System.Reflection;
using Learun.Util.Common;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        /// <summary>
        /// 【2021-12-14】添加商城订单（用于商城）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResAddWinOrder> AddOrder(ReqAddStoreOrder data)
        {
            // The response envelope is created first so that every early return has the same
            // shape; Costtime is filled in only on some of the exit paths.
            ResEntity<ResAddWinOrder> res = new ResEntity<ResAddWinOrder>().Create();

            #region 验证Key
            // A client already stored on the instance is reused, and verification runs only when
            // the field is null. A nonzero Code means the key was rejected, and that error is
            // copied into the response.
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                res.Error(client);

                return res;
            }
            #endregion
            // The timer starts after key verification, so Costtime does not include the
            // verification time.
            var timer = CommonHelper.TimerStart();
            try
            {
                #region 系统效验


                // userEntity supplies the customer id, machine, token, user id and customer code
                // used in every later step.
                ClientEntity userEntity = TjCommon.GetUser(client);

                // Business hours are looked up per customer id. Outside those hours the call fails
                // with Data null, and no order or coupon call is made.
                if (!new DataCenterV2().GetBusinessHours(userEntity.CustomerId).IsBusinessHours)
                {
                    res.Data = null;
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    res.Msg = "提交失败，不在商城营业时间！";

                    return res;
                }

                #endregion

                #region 业务处理
                // The machine code is written onto the incoming request before mapping, so reqData
                // picks it up. It is an empty string when the user has no machine.
                data.MachineEncode = userEntity?.Machine?.EnCode ?? "";

                ReqAddWinOrder reqData = new ReqAddWinOrder();

                if (data != null)
                {
                    // Mapper copies matching properties into reqData. Accept is mapped separately
                    // into a WinAccept, and CartIds is assigned directly.
                    data.Mapper(ref reqData);

                    if (data.Accept.IsNotEmpty())
                    {
                        WinAccept winAccept = new WinAccept();
                        data.Accept.Mapper(ref winAccept);

                        reqData.Accept = winAccept;
                    }

                    if (data.CartIds.IsNotEmptyList())
                    {
                        reqData.CartIds = data.CartIds;

                    }
                }

                // A missing employee id becomes an empty string before the branches below choose
                // the real value.
                reqData.CustomerEmployeeId = reqData.CustomerEmployeeId.IsNotEmpty() ? reqData.CustomerEmployeeId : "";
                // The credited employee is chosen here. With a UniqueId and the inner-order flag
                // on, customers listed in InnerAccounts get the clerk linked to that consumer, and
                // other customers get their own customer id. With the flag off, a linked clerk is
                // required. Without a UniqueId, the machine id is used.
                if (data.UniqueId.IsNotEmpty())
                {
                    if (Config.GetValue("InnerOrderOpenMark").ToBool())
                    {
                        var InnerAccounts = Config.GetValue("InnerAccounts").ToString();
                        // Contains runs on the raw config string, so it is a substring test. A
                        // customer code matches if it appears anywhere in InnerAccounts.
                        if (userEntity.CustomerEnCode.IsNotEmpty() && InnerAccounts.Contains(userEntity.CustomerEnCode))
                        {
                            #region 重新获取ClerkId 内部购物 专属顾问为自己

                            ClientConsumerMainBLL clientConsumerMainBLL = new ClientConsumerMainBLL();
                            // The lookup takes a JSON filter of customer id and consumer unique id
                            // and keeps the first match. No match stops the order with a message
                            // asking the consumer to link an exclusive advisor first.
                            var clientConsumerMain = clientConsumerMainBLL.GetResClerkConsumerList(new { customerId = userEntity.CustomerId, consumerWxUniqueId = data.UniqueId }.ToJson()).FirstOrDefault();
                            if (clientConsumerMain.IsEmpty())
                            {
                                res.Code = EnumCode.Fail;
                                res.Msg = "请先关联专属顾问！";

                                return res;
                            }
                            reqData.CustomerEmployeeId = clientConsumerMain?.CustomerClerkId;
                            // OrderFrom is the nickname followed by the mobile in full-width
                            // parentheses, for example nickname "Ann" and mobile "123" give
                            // "Ann（123）".
                            reqData.OrderFrom = clientConsumerMain.NickName + "（" + clientConsumerMain.Mobile + "）";
                            #endregion
                        }
                        else
                        {
                            reqData.CustomerEmployeeId = userEntity.CustomerId;
                        }
                    }
                    else
                    {
                        // This is the same clerk lookup as the inner-account branch. It is used
                        // when the inner-order flag is off, so a consumer with no linked clerk
                        // cannot order.
                        ClientConsumerMainBLL clientConsumerMainBLL = new ClientConsumerMainBLL();
                        var clientConsumerMain = clientConsumerMainBLL.GetResClerkConsumerList(new { customerId = userEntity.CustomerId, consumerWxUniqueId = data.UniqueId }.ToJson()).FirstOrDefault();
                        if (clientConsumerMain.IsEmpty())
                        {
                            res.Code = EnumCode.Fail;
                            res.Msg = "请先关联专属顾问！";

                            return res;
                        }
                        reqData.CustomerEmployeeId = clientConsumerMain?.CustomerClerkId;
                        reqData.OrderFrom = clientConsumerMain.NickName + "（" + clientConsumerMain.Mobile + "）";
                    }

                }
                else
                {
                    // Without a consumer unique id the order is credited to the machine's id. The
                    // value is null when the user has no machine.
                    reqData.CustomerEmployeeId = userEntity?.Machine?.MachineId;

                }



                // UserId is the customer, while ParentCustomerEmployeeId is the logged-in user,
                // which records the order as placed on the customer's behalf.
                reqData.UserId = userEntity.CustomerId;//代客户下单

                reqData.ParentCustomerEmployeeId = userEntity.UserId;

                reqData.Device = (int)EnumDevice.wisdomStore;
                reqData.OnlineMark = userEntity.Token;
                // Time, Device, UserId, VerId and OnlineMark must all be set before Sign, because
                // the signature is computed from exactly these five values. Changing any of them
                // afterwards leaves Sign stale.
                reqData.Time = TjCommon.Gettime();
                reqData.VerId = "1";
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);

                // The cart query takes its cart ids from the request, and Mapper then copies
                // reqData's matching fields, including the signature fields, onto it.
                ReqPlusCartList reqPlusCart = new ReqPlusCartList()
                {
                    CartIds = data.CartIds.ToList()
                };
                reqData.Mapper(ref reqPlusCart);

                #region 查询购物车详情

                var cartData = new ZJOrderInfoV2(client).GetCartList(reqPlusCart);
                // The order goes ahead only if the cart query succeeds and returns at least one
                // line. Otherwise the response asks the caller to retry, with Data null.
                if (cartData.Code == 0 && (cartData.Data?.Count() ?? 0) > 0)
                {
                    // The coupon total is reset to zero and stays zero when the request has no
                    // coupon ids.
                    reqData.TotalCouponPrice = 0;
                    if (data.CouponIds.IsNotEmptyList())
                    {
                        #region 冗余同步优惠券 2022-05-16 默认叠加

                        try
                        {

                            // Pre-settlement runs with the requested coupons before the order
                            // exists. On failure the message says the coupons can't be used,
                            // adding "together" wording when there is more than one. A sub-error
                            // with Code 1 replaces the message with the service's own text.
                            var preSettlementDiscountRes = new ZJOrderInfoV2(client).PreSettlementDiscount(data, client, true);
                            if (preSettlementDiscountRes.Code != Code.成功)
                            {
                                res.Data = null;
                                res.Code = Code.错误信息;
                                res.Costtime = CommonHelper.TimerEnd(timer);
                                res.Msg = "提交失败，优惠券不可" + (data.CouponIds.Count() > 1 ? "同时" : "") + "使用！";
                                if (preSettlementDiscountRes.Data.Error.IsNotEmpty() && preSettlementDiscountRes.Data.Error.Code == 1)
                                    res.Msg = preSettlementDiscountRes.Data.Error.Msg;
                                return res;
                            }
                            //【2022-05-20】optional_coupon_ids:将系统建议关联的优惠券列表,默认使用
                            reqData.TotalCouponPrice = preSettlementDiscountRes.Data?.DefaultAmount;

                        }
                        catch (Exception ex)
                        {
                            // An exception during pre-settlement aborts the order before
                            // submission, and the request JSON is recorded with the error.
                            res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                            res.Code = EnumCode.Fail;
                            res.Msg = "提交失败，优惠券不可叠加！";
                            res.Costtime = CommonHelper.TimerEnd(timer);
                            return res;
                        }


                        #endregion
                    }


                    // Cart lines are converted onto reqData, using the client, before the order is
                    // submitted.
                    OwnDataConvertV2.GetReqAddWinOrder(cartData.Data.ToList(), ref reqData, client);
                    // The remote result is copied into Data before its code is checked. On failure
                    // Data is cleared and the remote code and message are returned.
                    var rres = dataService.AddOrder(reqData);

                    res.Data = rres.Data;
                    #region 同步订单
                    if (rres.Code != evrador_Client_References.ICyteVexOrderApiServiceReference.Code.成功)
                    {
                        res.Data = null;
                        res.Code = rres.Code;
                        res.Msg = rres.Msg;
                        res.Costtime = CommonHelper.TimerEnd(timer);
                        return res;
                    }
                    var zJOrderInfo = new ZJOrderInfoV2(client);
                    Utils.WriteLog(" Begin\t " + MethodBase.GetCurrentMethod().Name + "提交商城订单成功 1", false);

                    // resOrder is the created order. Its OrderId drives both the coupon use and
                    // the local copy.
                    var resOrder = rres.Data.Success;

                    #region
                    // Coupons are used only after the order exists, because the coupon request
                    // needs its OrderId. A failure here is only logged as WARN, and the order
                    // stays placed.
                    if (data.CouponIds.IsNotEmptyList())
                    {
                        var reqCouponModel = new ReqCouponModel()
                        {
                            UniqueId = data.UniqueId,
                            CouponIds = data.CouponIds.ToList(),
                            OrderId = resOrder?.OrderId
                        };
                        try
                        {
                            zJOrderInfo.UseCouponTask(reqCouponModel, client);
                        }
                        catch (Exception ex)
                        {
                            Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg=" + ex.Message);

                        }

                    }



                    #endregion

                    try
                    {
                        // The whole local sync is wrapped in a try, so a sync failure is logged as
                        // WARN and the response still reports success.
                        Utils.WriteLog(" Begin\t " + MethodBase.GetCurrentMethod().Name + "," + resOrder.ToJson() + ";同步Toc订单开始 1", false);

                        #region 需要调整订单来源字段
                        var ctMainEntity = new ClientOrderTocEntity();
                        // The local entity starts from the remote order's fields. State, employee,
                        // unique id, accept type (2 when absent) and category are then overridden,
                        // and the customer id is filled in only if the mapped value is empty.
                        resOrder.Mapper(ref ctMainEntity);
                        ctMainEntity.OrderState = 1;
                        ctMainEntity.CustomerEmployeeId = reqData.CustomerEmployeeId;
                        ctMainEntity.UniqueId = data.UniqueId ?? "";
                        if (ctMainEntity.CustomerId.IsEmpty())
                            ctMainEntity.CustomerId = userEntity?.CustomerId ?? "";
                        ctMainEntity.AcceptType = data?.AcceptType ?? 2;
                        ctMainEntity.ParentCustomerId = "";
                        ctMainEntity.OrderCategory = (int)EnumOrderCategory.storeOrder;
                        // Null accept fields become empty strings, so the local columns hold ""
                        // rather than null.
                        if (data.Accept != null)
                        {
                            ctMainEntity.AcceptAddress = data.Accept.AcceptAddress ?? "";
                            ctMainEntity.AcceptCity = data.Accept.AcceptCity ?? "";
                            ctMainEntity.AcceptCounty = data.Accept.AcceptCounty ?? "";
                            ctMainEntity.AcceptMobile = data.Accept.AcceptMobile ?? "";
                            ctMainEntity.AcceptName = data.Accept.AcceptName ?? "";
                            ctMainEntity.AcceptProvince = data.Accept.AcceptProvince ?? "";
                            ctMainEntity.AcceptStreet = data.Accept.AcceptStreet ?? "";
                            if (ctMainEntity.OrderCategory == (int)EnumOrderCategory.storeOrder3)
                            {
                                ctMainEntity.OrderFrom = "来自云店" + data.Accept.AcceptName + "的订单";
                            }

                        }
                        else
                        {
                            ctMainEntity.AcceptAddress = "";
                            ctMainEntity.AcceptCity = "";
                            ctMainEntity.AcceptCounty = "";
                            ctMainEntity.AcceptMobile = "";
                            ctMainEntity.AcceptName = "";
                            ctMainEntity.AcceptProvince = "";
                            ctMainEntity.AcceptStreet = "";
                        }

                        Utils.WriteLog(" Begin\t " + ctMainEntity.ToJson() + ";OrderId = " + resOrder.OrderId + ",同步Toc订单转存 2", false);
                        // The local copy is looked up by order id to decide between updating an
                        // existing record and inserting a new one.
                        var saveOrderData = storeClientOrderTocIBLL.GetClientOrderTocEntityList(new { orderId = resOrder.OrderId }.ToJson()).ToList().FirstOrDefault();
                        //检查订单是否已经转存
                        if (saveOrderData != null && saveOrderData.OrderId.IsNotEmpty())
                        {
                            // When a copy exists, its stored values are mapped onto ctMainEntity,
                            // overwriting matching fields set above. The header is then saved in
                            // one batch together with the entries already stored for that order
                            // id.
                            Utils.WriteLog(" Begin\t " + saveOrderData.ToJson() + ",同步Toc订单转存 3 ", false);
                            //重构 转存至Toc临时表
                            saveOrderData.Mapper(ref ctMainEntity);
                            Utils.WriteLog(" Begin\t " + saveOrderData.ToJson() + ",同步Toc订单转存 4 类型转换完成 ", false);
                            var entryList = storeClientOrderTocIBLL.GetClientOrderEntryTocEntityList(new { orderId = resOrder.OrderId }.ToJson()).ToList();
                            Utils.WriteLog(string.Format(" Begin\t {0},同步Toc订单转存 4,子集数量:{1}", ctMainEntity.ToJson(), entryList.Count()), false);

                            storeClientOrderTocIBLL.SaveBatchStoreOrderToc(new List<ClientOrderTocEntity>()
                            {
                                ctMainEntity
                            }, entryList, true);
                            Utils.WriteLog(" Begin\t " + MethodBase.GetCurrentMethod().Name + ",同步Toc订单完成 5", false);
                        }
                        else
                        {
                            // Only a new record gets creation audit fields, enabled mark 1 and
                            // delete mark 0 before it is inserted without entries.
                            ctMainEntity.CreateDate = DateTime.Now;
                            ctMainEntity.CreateUserId = userEntity.UserId;
                            ctMainEntity.CreateUserName = userEntity.EnCode;
                            ctMainEntity.EnabledMark = 1;
                            ctMainEntity.DeleteMark = 0;
                            storeClientOrderTocIBLL.AddOrder(ctMainEntity, null);
                            // The conversion runs on a pool thread after a one-second delay, and
                            // the response does not wait for it. The continuation logs whether or
                            // not the conversion threw, and that exception is not rethrown here.
                            Task.Run(() =>
                            {
                                Task.Delay(1000).Wait();
                                zJOrderInfo.RunTransfMailOrderToc(new ReqConversionOrder()
                                {
                                    ShopOrderId = resOrder.OrderId,
                                });
                            }).ContinueWith(a =>
                            {
                                Utils.WriteLog(MethodBase.GetCurrentMethod().Name + ";" + data.ToJson() + "；client:" + client.ToJson() + "；InfoMsg=StoreOrder 下单时同步订单", false);

                            });
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg=" + ex.Message);
                    }

                    #endregion

                    // The success code is taken from the cart query, which is 0 on this path,
                    // rather than from the order result.
                    res.Code = cartData.Code;
                    res.Msg = "提交成功！";
                }
                else
                {
                    res.Msg = "提交失败，请重试！";
                    res.Data = null;
                }
                #endregion

                // The request JSON is logged for every pass that gets through the cart stage.
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + "\t" + data.ToJson(), false);
                #endregion


            }
            catch (Exception ex)
            {
                // Any unexpected exception becomes an error response that includes the request
                // JSON.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(timer);
            return res;
        }

        /// <summary>
        /// 【2022-06-20】修改订单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity EditOrderDetail(ReqWinEditOrder data)
        {
            ResEntity res = new ResEntity().Create();

            #region 验证Key
            // Unlike AddOrder, this method always verifies again with Verification2, which
            // replaces the shared client field.
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                res.Error(client);

                return res;
            }
            #endregion
            var timer = CommonHelper.TimerStart();
            try
            {

                #region 参数
                ReqWinEditOrder reqData = new ReqWinEditOrder();

                // The request is copied into a fresh reqData, so the signing fields set below do
                // not touch the caller's object.
                data.Mapper(ref reqData);
                #region 用户验证
                //验证用户
                ClientEntity userEntity = TjCommon.GetUser(client);

                // An edit needs the consumer's unique id. Without it the call fails before
                // anything is sent.
                if (data.UniqueId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "OpenId不能为空！";

                    return res;
                }
                reqData.CustomerEmployeeId = reqData.CustomerEmployeeId.IsNotEmpty() ? reqData.CustomerEmployeeId : "";
                if (data.UniqueId.IsNotEmpty())
                {
                    // This reads InnerOpenMark, a different key from AddOrder's
                    // InnerOrderOpenMark, so the two flags are switched separately.
                    if (Config.GetValue("InnerOpenMark").ToBool())
                    {
                        var InnerAccounts = Config.GetValue("InnerAccounts").ToString();
                        if (userEntity.CustomerEnCode.IsNotEmpty() && InnerAccounts.Contains(userEntity.CustomerEnCode))
                        {
                            #region 重新获取ClerkId 内部购物 专属顾问为自己
                            var clientCustomerClerkConsumerLinkBLL = new ClientCustomerClerkConsumerLinkBLL();
                            // The clerk lookup here goes through the link BLL's page list with a
                            // null first argument and takes the first match. No match stops the
                            // edit.
                            var resEntity = clientCustomerClerkConsumerLinkBLL.GetWcfPageList(null, new { customerId = userEntity.CustomerId, consumerWxUniqueId = data.UniqueId }.ToJson()).FirstOrDefault();
                            if (resEntity.IsEmpty())
                            {
                                res.Code = EnumCode.Fail;
                                res.Msg = "请先关联专属顾问！";

                                return res;
                            }
                            reqData.CustomerEmployeeId = resEntity?.CustomerClerkId;
                            #endregion
                        }
                        else
                        {
                            reqData.CustomerEmployeeId = userEntity.CustomerId;
                        }
                    }
                    else
                    {
                        var clientCustomerClerkConsumerLinkBLL = new ClientCustomerClerkConsumerLinkBLL();
                        var resEntity = clientCustomerClerkConsumerLinkBLL.GetWcfPageList(null, new { customerId = userEntity.CustomerId, consumerWxUniqueId = data.UniqueId }.ToJson()).FirstOrDefault();
                        if (resEntity.IsEmpty())
                        {
                            res.Code = EnumCode.Fail;
                            res.Msg = "请先关联专属顾问！";

                            return res;
                        }
                        reqData.CustomerEmployeeId = resEntity?.CustomerClerkId;
                    }

                }
                else
                {
                    reqData.CustomerEmployeeId = userEntity?.CustomerId;

                }
                reqData.UserId = userEntity.CustomerId;//代客户下单

                reqData.ParentCustomerEmployeeId = userEntity.UserId;

                reqData.Device = (int)EnumDevice.wisdomStore;
                reqData.OnlineMark = userEntity.Token;
                reqData.Time = TjCommon.Gettime();

                reqData.VerId = "1";
                // The same five-value signature precondition as in AddOrder applies here.
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);
                #endregion
                Utils.WriteLog("INFO", "EditOrderDetail", reqData.ToJson());
                // The remote edit's code and message become the response's, whatever the local
                // update does afterwards.
                var resData = dataService.EditOrderDetail(reqData);
                res.Code = resData.Code;
                res.Msg = resData.Msg;
                if (resData.Code== evrador_Client_References.ICyteVexOrderApiServiceReference.Code.成功)
                {
                    // The local record is fetched by order id and customer id. If it is missing,
                    // the call still returns a success code, with a message that no Toc order was
                    // found.
                    var detail=storeClientOrderTocIBLL.GetOrder(data.OrderId, userEntity.CustomerId);
                    if (detail == null)
                    {
                        res.Code = (int)Code.成功;
                        res.Msg = $"没有找到您的Toc定单！";
                        return res;
                    }
                    try
                    {
                        // The local record takes the resolved employee and the request's unique
                        // id, and EnabledOrder persists it. Any exception in this block is
                        // swallowed, and execution falls through to the timing lines.
                        if (detail.CustomerEmployeeId !=reqData.CustomerEmployeeId)
                        {
                            detail.CustomerEmployeeId = reqData.CustomerEmployeeId;
                        }
                            detail.UniqueId = data.UniqueId;
                        storeClientOrderTocIBLL.EnabledOrder(detail);

                        // This success return leaves before the Costtime assignment below.
                        return res;
                    }
                    catch (Exception)
                    {
                    }
                }
                // Costtime is set and logged only when the remote edit did not succeed or the
                // local update threw.
                res.Costtime = CommonHelper.TimerEnd(timer);
                Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ", false);

                #endregion


            }
            catch (Exception ex)
            {
                // Unexpected exceptions become an error response that carries the request JSON.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }



            // On every path, the response carries the remote code unless verification, validation
            // or an exception replaced it.
            return res;
        }

    }
}
