/*
 * Exposes three store-side order operations that share one pattern. Each call verifies the caller
 * into the shared client field, starts a timer and resolves the calling user from that field. It
 * then calls the remote order service or a BLL, copies the result into a ResEntity envelope and
 * logs the elapsed time. Any exception becomes an error envelope carrying the request as JSON.
 * EditOrderToc decides which employee an order belongs to and sends a signed edit request, and
 * only after remote success does it update the local platform order's payment, completion,
 * express, cancel and delete states. The two list methods need a UniqueId or a CustomerClerkId and
 * confirm the caller is a clerk before returning statistics or an enriched, paged order list.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using evrador_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 导购端订单对接服务
    /// </summary>
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// 已成交订单补单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns> 根据客户小程序返回结果通知后台
        public ResEntity<ResEditOrder> EditOrderToc(ReqConversionOrder data)
        {
            // The envelope is created first so that the verification-failure exit returns the same
            // response shape as the other paths.
            ResEntity<ResEditOrder> res = new ResEntity<ResEditOrder>().Create();
            // The verification result goes into the instance field client, which TjCommon.GetUser
            // reads below; each request replaces it.
            this.client = new VerificationHelp().Verification();
            if (this.client.Code != Learun.Util.EnumCode.Succeed)
            {
                res.Error<ResEditOrder>(this.client);
                return res;
            };
            // Timing starts only after verification passes, so a rejected caller gets no Costtime.
            Stopwatch watch = CommonHelper.TimerStart();
            try {
                ReqWinEditOrder model = new ReqWinEditOrder();
                if (data != null) { Learun.Util.Common.CommonMethod.Mapper<ReqWinEditOrder, ReqConversionOrder>(data, ref model); }

                ClientEntity user = TjCommon.GetUser(this.client);
                model.CustomerEmployeeId = model.CustomerEmployeeId.IsNotEmpty() ? model.CustomerEmployeeId : "";
                // With a consumer UniqueId, the order is credited to that consumer's linked clerk.
                // Without one, it is credited to the calling customer. Every branch that continues
                // replaces the empty default set just above.
                if (data.UniqueId.IsNotEmpty())
                {
                    // The InnerOpenMark configuration switch limits the linked-clerk requirement
                    // to accounts listed in InnerAccounts. Other callers are credited to
                    // themselves.
                    var InnerOpenMark = Learun.Util.Config.GetValue("InnerOpenMark").ToBool();
                    if (InnerOpenMark == true)
                    {
                        var InnerAccounts = Learun.Util.Config.GetValue("InnerAccounts").ToString();
                        // InnerAccounts is checked with string Contains, so any encode that
                        // appears inside the configured text matches. For example, "A1" matches a
                        // configured "A10,B2".
                        if (user.CustomerEnCode.IsNotEmpty() && InnerAccounts.Contains(user.CustomerEnCode)) //内部账号
                        {
                            // Looks up the clerk-consumer link by customer and consumer.
                            // FirstOrDefault keeps the first row, so when several links exist the
                            // first one returned wins.
                            var clerk = new ClientCustomerClerkConsumerLinkBLL().GetWcfPageList(null, new { customerId = user.CustomerId, uniqueId = data.UniqueId }.ToJson()).FirstOrDefault();
                            // With no link the request stops here, before anything is sent to the
                            // remote service.
                            if (clerk.IsEmpty())
                            {
                                res.Code = Learun.Util.EnumCode.Error;
                                res.Msg = "请先关联专属顾问！";
                                return res;
                            }
                            else
                            {
                                model.CustomerEmployeeId = clerk?.CustomerClerkId;
                            }
                        }
                        else
                        {
                            model.CustomerEmployeeId = user.CustomerId;//指向自己  
                        }
                    }
                    else
                    {
                        // Same lookup as the inner-account branch: with the switch off, every
                        // caller who passes a UniqueId must have a linked clerk.
                        var clerk = new ClientCustomerClerkConsumerLinkBLL().GetWcfPageList(null, new { customerId = user.CustomerId, uniqueId = data.UniqueId }.ToJson()).FirstOrDefault();
                        if (clerk.IsEmpty())
                        {
                            res.Code = Learun.Util.EnumCode.Error;
                            res.Msg = "请先关联专属顾问！";
                            return res;
                        }
                        else
                        {
                            model.CustomerEmployeeId = clerk?.CustomerClerkId;
                        }
                    }
                } else {
                    model.CustomerEmployeeId = user?.CustomerId;      //指向自己   
                }

                // UserId, Device, OnlineMark, Time and VerId are the inputs to GetOutSign, so they
                // must all be set before the signature is computed and left unchanged after it.
                model.UserId = user.CustomerId;
                model.ParentCustomerEmployeeId = user.UserId;
                // GetClerkOrderList sends the same device value.
                model.Device = 34;
                model.OnlineMark = user.Token;
                model.Time = TjCommon.Gettime("0", 6);
                model.VerId = "1";
                model.Sign = ValidateHelper.GetOutSign(model.Time, model.Device, model.UserId, model.VerId, model.OnlineMark);
                // The remote edit is the deciding step. Local platform-order changes happen only
                // when it reports success.
                var resconversion = dataService.EditOrder(model);
                res.Data = null;
                // The remote code and message are passed through unchanged, so a remote failure
                // returns its own message with Data left null.
                res.Code = (Learun.Util.EnumCode)resconversion.Code;
                res.Msg = resconversion.Msg;
                if (resconversion.Code == Code.Succeed)
                {
                    // Loads the local platform order for this order, caller and consumer. A null
                    // result is treated as a cancelled order or bad data, and the call still
                    // reports success.
                    ClientOrderTocEntity PlatformOrder = storeClientOrderTocIBLL.GetOrder(data.OrderId, user.CustomerId, data?.UniqueId);
                    if (PlatformOrder == null)
                    {
                        //订单取消或数据异常
                        res.Code = Learun.Util.EnumCode.Succeed;
                        res.Msg = "平台微订单已取消";
                        return res;
                    }
                    try
                    {
                        #region 回填微平台订单         
                        // Keeps the local order's employee in line with the one resolved above.
                        if (PlatformOrder.CustomerEmployeeId != model.CustomerEmployeeId) { PlatformOrder.CustomerEmployeeId = model.CustomerEmployeeId; }
                        //更新订单状态
                        if (data.PayMark == 1)
                        {
                            // Each mark equal to 1 applies its own change and saves at once
                            // through EnabledOrder. When several marks are set, later saves also
                            // carry the earlier changes.
                            PlatformOrder.PaymentState = 3;
                            PlatformOrder.PaymentDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(PlatformOrder, null, null, null);
                        }
                        if (data.CompleteMark == 1)
                        {
                            PlatformOrder.OrderState = 3;
                            PlatformOrder.CompleteDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(PlatformOrder, null, null, null);
                        }
                        if (data.ExpressMark == 1)
                        {
                            PlatformOrder.ExpressState = 2;
                            PlatformOrder.ExpressDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(PlatformOrder, null, null, null);
                        }
                        if (data.EnabledMark == 1)
                        {
                            PlatformOrder.OrderState = 4;//取消操作,结算状态取消
                            PlatformOrder.EnabledDate = DateTime.Now;
                            PlatformOrder.EnabledMark = 0;//结算标记 //取消操作,置0  
                            storeClientOrderTocIBLL.EnabledOrder(PlatformOrder, null, null, null);
                            ResEditOrder so = new ResEditOrder();
                            res.Data = so;
                        }
                        // Deletion applies only to orders that are already cancelled. Because the
                        // cancel branch just set EnabledMark 0 and OrderState 4, a request with
                        // both EnabledMark and DeleteMark cancels and deletes in one call. That
                        // early return skips Costtime and the log line.
                        if (data.DeleteMark == 1 && (PlatformOrder.EnabledMark == 0 || PlatformOrder.OrderState == 4))
                        {
                            PlatformOrder.DeleteMark = 1;//删除标记
                            PlatformOrder.DeleteDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(PlatformOrder, null, null, null);
                            return res;
                        }
                        #endregion
                    }
                    catch (Exception ex) { }
                    // Reached after the local updates, or after an exception in them was
                    // swallowed, so a failed local save still returns the remote success and data.
                    res.Data = resconversion.Data;
                }
                // Costtime is recorded only on paths that reach this line; the early returns above
                // leave it unset.
                res.Costtime = CommonHelper.TimerEnd(watch);
                Utils.WriteLog("used " + res.Costtime + "\t " + System.Reflection.MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                // Any exception, including a failed lookup, becomes an error envelope whose
                // message includes the request serialized to JSON.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }


        #region 订单相关接口
        /// <summary>
        /// 订单列表数据统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResOrderStatisticalModel> GetStatisticClerkOrderModel(ReqPlusOrderList data)
        { 
            ResEntity<ResOrderStatisticalModel> res = new ResEntity<ResOrderStatisticalModel>().Create();
            // Uses Verification2, like GetClerkOrderList, instead of the Verification used by
            // EditOrderToc.
            this.client = new VerificationHelp().Verification2();
            if (this.client.Code != Learun.Util.EnumCode.Succeed)
            {
                res.Error<ResOrderStatisticalModel>(this.client);
                return res;
            };
            Stopwatch watch = CommonHelper.TimerStart();
            try
            {
                // At least one of UniqueId and CustomerClerkId must identify the clerk. With both
                // empty, the request is rejected before any lookup.
                if (data.UniqueId.IsEmpty() && data.CustomerClerkId.IsEmpty())
                {
                    res.Msg = "请求参数异常！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = Learun.Util.EnumCode.Error;
                    return res;
                }
                ClientEntity user = TjCommon.GetUser(client);
                //根据传参获取企业顾问信息
                var clerk = new ClientCustomerClerkBLL().GetWcfPageList(null, new { data.UniqueId, data.CustomerClerkId, user.CustomerId }.ToJson()).FirstOrDefault();
                // The clerk query above filters by UniqueId, CustomerClerkId and the caller's
                // CustomerId, so only a clerk under the calling customer can match. No match means
                // the caller is treated as a non-clerk.
                if (clerk.IsEmpty())
                {
                    res.Code = Learun.Util.EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取订单列表!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                // Statistics are filtered by the resolved clerk's id, not the raw request value,
                // so a request carrying only UniqueId still counts the matched clerk's orders.
                var resdata = new StoreClientOrderEntryTocBLL().GetOrderStatisticalModel(new { data.UniqueId, CustomerClerkId = clerk.CustomerClerkId, CustomerId = user.CustomerId }.ToJson(), null);
                res.Data = resdata;
                res.Costtime = CommonHelper.TimerEnd(watch);
                Utils.WriteLog("used " + res.Costtime + "\t " + System.Reflection.MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        /// <summary>
        /// 获取导购订单列表（企业导购）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResPlusOrderList>> GetClerkOrderList(ReqPlusOrderList data)
        {
            ResEntity<List<ResPlusOrderList>> ret = new ResEntity<List<ResPlusOrderList>>().Create();
            this.client = new VerificationHelp().Verification2();
            if (this.client.Code != Learun.Util.EnumCode.Succeed)
            {
                ret.Error<List<ResPlusOrderList>>(this.client);
                return ret;
            };
            Stopwatch watch = CommonHelper.TimerStart();
            try
            {
                // Same precondition as the statistics call: a request with neither identifier is
                // rejected.
                if (data.UniqueId.IsEmpty() && data.CustomerClerkId.IsEmpty())
                {
                    ret.Msg = "请求参数异常！";
                    ret.Costtime = CommonHelper.TimerEnd(watch);
                    ret.Code = Learun.Util.EnumCode.Error;
                    return ret;
                }
                ClientEntity user = TjCommon.GetUser(client);
                #region 获取用户,仅导购有权限
                // A failed code and an empty result are both treated as "not a clerk". This early
                // return happens inside the try, so Costtime is not set.
                var ret_clerk = new ZJCommonInfo(client).GetCustomerClerkModel(new ReqConsumerModel { UniqueId = data.UniqueId, CustomerClerkId = data.CustomerClerkId }, null);
                if (ret_clerk.Code != Learun.Util.EnumCode.Succeed || ret_clerk.Data.IsEmpty())
                {
                    ret.Code = Learun.Util.EnumCode.Error;
                    ret.Msg = "用户非顾问!";
                    return ret;
                }
                var clerk = ret_clerk.Data;
                #endregion
                ReqWinGetPlusOrderList reqdata = new ReqWinGetPlusOrderList();
                if (data.IsNotEmpty()) { Learun.Util.Common.CommonMethod.Mapper<ReqWinGetPlusOrderList, ReqPlusOrderList>(data, ref reqdata); }
                if (data.OrderSearch.IsNotEmpty()) { WinOrderSearch result = new WinOrderSearch(); Learun.Util.Common.CommonMethod.Mapper<WinOrderSearch, ResOrderSearch>(data.OrderSearch, ref result); reqdata.OrderSearch = result; }
                reqdata.UserId = user.CustomerId;
                reqdata.Device = 34;
                reqdata.OnlineMark = user.Token;
                reqdata.Time = TjCommon.Gettime("0", 6);
                reqdata.VerId = "1";

                // The search filter is rebuilt from the request's OrderSearch and then assigned to
                // reqdata, replacing the copy made above. After that, its state and employee
                // fields are overridden.
                WinOrderSearch search = new WinOrderSearch();
                if (data.OrderSearch.IsNotEmpty()) { Learun.Util.Common.CommonMethod.Mapper<WinOrderSearch, ResOrderSearch>(data.OrderSearch, ref search); }
                // ToInt turns a missing OrderState into a number, so the remote filter never
                // receives null.
                search.OrderState = (data.OrderSearch?.OrderState).ToInt();   //筛选 订单状态不可为 null
                // The employee filter is always the resolved clerk, whatever the request sent.
                search.CustomerEmployeeId = clerk.CustomerClerkId;          //筛选 导购账号 此处直接赋值,对筛选结果不作影响
                reqdata.OrderSearch = search;
                // Without pagination, the defaults are page 1, 10 rows, sorted by CreateDate
                // descending. Otherwise the caller's pagination is mapped field by field.
                if (data.Pagination == null) { evrador_Client_References.ICyteVexOrderApiServiceReference.Pagination result = new evrador_Client_References.ICyteVexOrderApiServiceReference.Pagination { Page = 1, Rows = 10, Sidx = "CreateDate", Sord = "Desc" }; reqdata.Pagination = result; }
                else { evrador_Client_References.ICyteVexOrderApiServiceReference.Pagination result = new evrador_Client_References.ICyteVexOrderApiServiceReference.Pagination(); Learun.Util.Common.CommonMethod.Mapper<evrador_Client_References.ICyteVexOrderApiServiceReference.Pagination, ToolEntity.Common.Pagination>(data.Pagination, ref result); reqdata.Pagination = result; }
                // The signature uses the same five fields as EditOrderToc. UniqueId is not among
                // them, so clearing it afterwards leaves Sign valid and the remote list is
                // filtered by employee only.
                reqdata.Sign = ValidateHelper.GetOutSign(reqdata.Time, reqdata.Device, reqdata.UserId, reqdata.VerId, reqdata.OnlineMark);
                reqdata.UniqueId = ""; //过滤

                var ret_consultatin = dataService.GetOrderList(reqdata);
                List<ResPlusOrderList> result_res = new List<ResPlusOrderList>();
                // The remote code is copied. On failure or an empty page, Data ends up as an empty
                // list, not null.
                ret.Code = (Learun.Util.EnumCode)ret_consultatin.Code;
                if (ret_consultatin.Code == Code.Succeed)
                {
                    if (ret_consultatin.Data.IsNotEmptyList())
                    {
                        ZJDataInfo zjInfo = new ZJDataInfo(client);
                        var clientAddPrices = zjInfo.GetClientAddPriceModels(client);//附加价格
                        var orderIds = ret_consultatin.Data.Select(t => t.OrderId).ToList();       //订单ids
                        var goodsIds = ret_consultatin.Data.SelectMany(t => t.OrderEntry).Select(a => a.GoodsId).Distinct().ToList(); //产品ids
                        // Only platform orders with ExpressState 2 are passed on to the converter.
                        var storetocOrders =  storeClientOrderTocIBLL.GetOrders(orderIds, user.CustomerId, null).Where(t=> t.ExpressState==2);  //平台明细信息  
                        var pro_ret = zjInfo.GetSearchProductMainModels(new ProductSearch() { ProductId= goodsIds }, null, null);//获取商品详情
                        ZJOrderInfo orderInfo = new ZJOrderInfo(client);
                        // Fetches consumer records for the returned order ids. The
                        // null-conditional means this list can be null if the call returns no
                        // envelope.
                        List<ResClerkConsumerModel> resclerks = orderInfo.GetResClerkConsumerList(new ReqClerkConsumerModel()
                        {
                            ShopOrderIds = orderIds
                        },client)?.Data;
                        // Phones are masked only when the clerk has a non-empty Attributes value
                        // that lacks ShowConsumerPhoneMark; an empty Attributes leaves them
                        // visible. "13812345678" becomes "138****5678", "12345" becomes "123****",
                        // and numbers of three digits or fewer stay unchanged.
                        if (clerk != null && !clerk.Attributes.IsEmpty() && !clerk.Attributes.Contains("ShowConsumerPhoneMark"))
                        {
                            foreach (var resclerk in resclerks) { if (resclerk.Mobile.IsNotEmpty() && resclerk.Mobile.Length > 3) { resclerk.Mobile = resclerk.Mobile.Substring(0, 3) + "****" + (resclerk.Mobile.Length > 7 ? resclerk.Mobile.Substring(7) : ""); } };
                        }
                        // Merges the remote orders with the added prices, consumer records,
                        // product details and filtered platform orders into the response rows.
                        result_res = OwnDataConvert.GetResOrderList2(ret_consultatin.Data.ToList(), clientAddPrices, resclerks, client, pro_ret, storetocOrders);
                    }
                }
                ret.Data = result_res;
                // When the remote total is empty, the count falls back to the rows returned, for
                // example 10 on a full default page.
                ret.RecordCount = ret_consultatin.RecordCount.IsEmpty() ? ret.Data.Count() : ret_consultatin.RecordCount;
                Utils.WriteLog("used " + ret.Costtime + "\t " + System.Reflection.MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                ret.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // Set after the try/catch, so both success and exception paths get a time; early
            // returns inside the try skip it.
            ret.Costtime = CommonHelper.TimerEnd(watch);
            return ret;
        }
        #endregion
    }
}
