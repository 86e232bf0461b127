/*
 * Exposes three order operations that each verify the caller, time the work and return a ResEntity
 * envelope, turning exceptions into an error result that carries the serialized request.
 * EditOrderToc decides which employee id an order edit is attributed to and sends a signed edit
 * request to the remote order API through dataService. When that call succeeds, it copies the
 * requested refund, receipt, shipping, cancel or delete changes into the local order record.
 * GetStatisticClerkOrderModel confirms the caller's customer has a matching clerk and returns
 * local statistics for that clerk. GetClerkOrderList fetches a page of the clerk's orders from the
 * remote API, masks consumer phones unless allowed, and merges products, consumer links and
 * locally shipped records into the result; the shared client field is overwritten by each call.
 */
using TALBEREN.Application.ToolEntity;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Security.Cryptography;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolWcfService.Common;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        #region 修改订单

        /// <summary>
        /// 修改订单
        /// </summary>
        /// <param name="data">请求实体</param>
        /// <returns></returns>
        public ResEntity<ResEditOrder> EditOrderToc(ReqConversionOrder data)
        {
            // Envelope starts from Create(); every exit path below returns this same object,
            // filling Code, Msg and Data as it goes.
            ResEntity<ResEditOrder> res = new ResEntity<ResEditOrder>().Create();
            //接口授权
            client = new VerificationHelp().Verification();
            // The verification result is kept in the shared client field and used to resolve the
            // user; on failure its error is copied into the envelope and nothing else runs.
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            var sw = CommonHelper.TimerStart();
            try
            {
                //发送请求获取微信数据
                var dataInput = new ReqWinEditOrder();
                // Mapper copies matching request properties onto the remote request type; the
                // employee and identity fields below then overwrite whatever was mapped.
                CommonMethod.Mapper(data, ref dataInput);
                var user = TjCommon.GetUser(client);
                // A missing employee id becomes "" so later comparisons against the local order
                // see a string.
                dataInput.CustomerEmployeeId=dataInput.CustomerEmployeeId.IsNotEmpty() ? dataInput.CustomerEmployeeId : "";
                // With a UniqueId the edit is attributed to the clerk linked to that consumer
                // under the caller's customer; without one it falls to the caller's own
                // CustomerId.
                if (data.UniqueId.IsNotEmpty())
                {
                    // 如果是系统内部账号
                    if (Config.GetValue("InnerOpenMark").ToBool())
                    {
                        // InnerAccounts is a single string checked with Contains, so an encode
                        // that appears anywhere inside it matches, e.g. "AB" matches "XABY".
                        var innerAccounts = Config.GetValue("InnerAccounts").ToString();
                        if (user.CustomerEnCode.IsNotEmpty() && innerAccounts.Contains(user.CustomerEnCode))
                        {
                            // Link lookup filters by the caller's CustomerId and the consumer's
                            // UniqueId and keeps only the first row.
                            var customerClerkConsumerLinkModel = new ClientCustomerClerkConsumerLinkBLL().GetWcfPageList(null, new
                            {
                                CustomerId = user.CustomerId,
                                UniqueId = data.UniqueId
                            }.ToJson()).FirstOrDefault();
                            // With no link the request is rejected before any remote call is made.
                            if (customerClerkConsumerLinkModel.IsEmpty())
                            {
                                res.Code = EnumCode.Error;
                                res.Msg = "请先关联专属顾问！";
                                return res;
                            }
                            dataInput.CustomerEmployeeId = customerClerkConsumerLinkModel?.CustomerClerkId;
                        }
                        else
                        {
                            // Inner mode but a non-inner account: the UniqueId is ignored and the
                            // caller's CustomerId is used.
                            dataInput.CustomerEmployeeId = user.CustomerId;
                        }

                    }
                    else
                    {
                        // Same link lookup and rejection as the inner-account branch, used when
                        // inner mode is off.
                        var customerClerkConsumerLinkModel = new ClientCustomerClerkConsumerLinkBLL().GetWcfPageList(null, new
                        {
                            CustomerId = user.CustomerId,
                            UniqueId = data.UniqueId
                        }.ToJson()).FirstOrDefault();
                        if (customerClerkConsumerLinkModel.IsEmpty())
                        {
                            res.Code = EnumCode.Error;
                            res.Msg = "请先关联专属顾问！";
                            return res;
                        }
                        dataInput.CustomerEmployeeId = customerClerkConsumerLinkModel?.CustomerClerkId;
                    }
                }
                else
                {
                    dataInput.CustomerEmployeeId = user?.CustomerId;
                }
                // UserId carries the customer id and ParentCustomerEmployeeId carries the user id.
                dataInput.UserId = user.CustomerId;
                dataInput.ParentCustomerEmployeeId = user.UserId;
                // The fixed device code, Time, VerId and OnlineMark all feed the signature, so
                // they must be set before Sign is computed.
                dataInput.Device = 34;
                dataInput.OnlineMark = user.Token;
                dataInput.Time = TjCommon.Gettime();
                dataInput.VerId = "1";
                // Sign covers Time, Device, UserId, VerId and OnlineMark; changing any of these
                // after this line would make the signature disagree with the request.
                dataInput.Sign = ValidateHelper.GetOutSign(dataInput.Time, dataInput.Device, dataInput.UserId, dataInput.VerId, dataInput.OnlineMark);
                var json = dataService.EditOrder(dataInput);

                // The remote code and message are passed through as they are; Data stays null
                // unless the local update path below sets it.
                res.Data = null;
                res.Code = json.Code;
                res.Msg = json.Msg;

                if (json.Code == zbs_Client_References.ICyteVexOrderApiServiceReference.Code.Success)
                {
                    //获取订单实体
                    var orderEntity = storeClientOrderTocIBLL.GetOrder(data.OrderId, user.CustomerId, data?.UniqueId);
                    // No local order still reports success with a message, and the remote result
                    // data is not returned.
                    if (orderEntity == null)
                    {
                        res.Code = EnumCode.Success;
                        res.Msg = "平台微订单已取消";
                        return res;
                    }


                    // This inner try swallows any exception from the local updates, so the remote
                    // edit stands and the method still returns the remote code and data.
                    try
                    {
                        // Keeps the local order's employee in step with the attribution sent to
                        // the remote API.
                        if (orderEntity.CustomerEmployeeId != dataInput.CustomerEmployeeId)
                        {
                            orderEntity.CustomerEmployeeId = dataInput.CustomerEmployeeId;
                        }
                        //申请退款
                        if (data.PayMark == 1)
                        {
                            // Each flag saves separately through EnabledOrder, so a request with
                            // several flags saves the same entity several times, each save
                            // carrying the earlier changes.
                            orderEntity.PaymentState = 3;
                            orderEntity.PaymentDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(orderEntity);
                        }

                        //确认收货
                        if (data.CompleteMark == 1)
                        {
                            // Receipt confirmed: OrderState 3 with a completion time.
                            orderEntity.OrderState = 3;
                            orderEntity.CompleteDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(orderEntity);
                        }

                        //确认收货
                        if (data.ExpressMark == 1)
                        {
                            // ExpressState 2 is the value GetClerkOrderList filters local records
                            // on.
                            orderEntity.ExpressState = 2;
                            orderEntity.ExpressDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(orderEntity);
                        }

                        //取消订单
                        if (data.EnabledMark == 1)
                        {
                            // Cancel sets OrderState 4 and disables the order; the empty result
                            // set here is replaced by the remote data at the end unless the delete
                            // branch returns first.
                            orderEntity.OrderState = 4;
                            orderEntity.EnabledDate = DateTime.Now;
                            orderEntity.EnabledMark = 0;
                            storeClientOrderTocIBLL.EnabledOrder(orderEntity);
                            zbs_Client_References.ICyteVexOrderApiServiceReference.ResEditOrder resEdit = new zbs_Client_References.ICyteVexOrderApiServiceReference.ResEditOrder { };
                            res.Data = resEdit;
                        }

                        //删除
                        if (data.DeleteMark == 1 && (orderEntity.EnabledMark == 0 || orderEntity.OrderState == 4))
                        {
                            // Delete is allowed only for a disabled or cancelled order, including
                            // one cancelled earlier in this same request; the early return keeps
                            // Data as null or the empty cancel result.
                            orderEntity.DeleteMark = 1;
                            orderEntity.DeleteDate = DateTime.Now;
                            storeClientOrderTocIBLL.EnabledOrder(orderEntity);
                            return res;
                        }
                    }
                    catch (Exception)
                    {

                    }

                    // On the normal path the remote edit result becomes the response data.
                    res.Data = json.Data;
                }

                // Timing is recorded and logged only on the normal path; the outer catch leaves
                // Costtime unset.
                res.Costtime = CommonHelper.TimerEnd(sw);
                Utils.WriteLog("used " + res.Costtime + "\t " + System.Reflection.MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                // The error message is extended with the serialized request to help trace the
                // failing call.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion

        #region 顾问化身返利订单
        /// <summary>
        /// 获取返利统计订单模型
        /// </summary>
        /// <param name="data">请求实体</param>
        /// <returns></returns>
        public ResEntity<ResOrderStatisticalModel> GetStatisticClerkOrderModel(ReqPlusOrderList data)
        {
            ResEntity<ResOrderStatisticalModel> res = new ResEntity<ResOrderStatisticalModel>().Create();
            //接口授权
            client = new VerificationHelp().Verification2();
            // Uses Verification2, a different check from the one used by EditOrderToc.
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                // At least one of UniqueId or CustomerClerkId must be given to identify the clerk.
                if (data.UniqueId.IsEmpty() && data.CustomerClerkId.IsEmpty())
                {
                    res.Msg = "请求参数异常！";
                    res.Costtime = CommonHelper.TimerEnd(sw);
                    res.Code = EnumCode.Error;
                    return res;
                }
                var user = TjCommon.GetUser(client);
                // The clerk query filters by both identifiers and the caller's CustomerId and
                // keeps the first match.
                var clerkM = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientCustomerClerkBLL().GetWcfPageList(null, new { UniqueId = data.UniqueId, CustomerClerkId = data.CustomerClerkId, CustomerId = user.CustomerId }.ToJson()).FirstOrDefault();
                if (clerkM.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取订单列表!";
                    res.Costtime = CommonHelper.TimerEnd(sw);
                    return res;
                }
                // Statistics use the clerk's stored CustomerClerkId rather than the request value,
                // together with the request UniqueId and caller customer.
                var orders = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreClientOrderEntryTocBLL().GetOrderStatisticalModel(new { UniqueId = data.UniqueId, CustomerClerkId = clerkM.CustomerClerkId, CustomerId = user.CustomerId }.ToJson());
                res.Data = orders;
                res.Costtime = CommonHelper.TimerEnd(sw);
                Utils.WriteLog("used " + res.Costtime + "\t " + System.Reflection.MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;

        }
        /// <summary>
        /// 获取分享订单列表
        /// </summary>
        /// <param name="data">参数实体</param>
        /// <returns></returns>
        public ResEntity<List<ResPlusOrderList>> GetClerkOrderList(ReqPlusOrderList data)
        {
            ResEntity<List<ResPlusOrderList>> res = new ResEntity<List<ResPlusOrderList>>().Create();
            //接口授权2
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                // Same identifier rule as the statistics method: at least one of UniqueId or
                // CustomerClerkId.
                if (data.UniqueId.IsEmpty() && data.CustomerClerkId.IsEmpty())
                {
                    res.Msg = "请求参数异常！";
                    res.Costtime = CommonHelper.TimerEnd(sw);
                    res.Code = EnumCode.Error;
                    return res;
                }
                var user = TjCommon.GetUser(client);

                //顾问信息
                var clerkMmm = new ZJCommonInfo(client).GetCustomerClerkModel(new ReqConsumerModel()
                {
                    UniqueId = data.UniqueId,
                    CustomerClerkId = data.CustomerClerkId
                }, null);
                // The clerk comes from ZJCommonInfo; a failed call or empty data rejects the
                // request, and this return leaves Costtime unset.
                if (clerkMmm.Code!=EnumCode.Success || clerkMmm.Data.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问!";
                    return res;
                }
                ResCustomerClerkModel clerkM = clerkMmm.Data;
                //发送请求获取微信数据
                var dataInput = new ReqWinGetPlusOrderList();
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper(data, ref dataInput);
                }
                // This mapped search is later replaced by the one built below.
                if (data.OrderSearch.IsNotEmpty())
                {
                    WinOrderSearch winOar = new WinOrderSearch();
                    CommonMethod.Mapper(data.OrderSearch, ref winOar);
                    dataInput.OrderSearch = winOar;
                }
                dataInput.UserId = user.CustomerId;
                dataInput.Device = 34;
                dataInput.OnlineMark = user.Token;
                dataInput.Time = TjCommon.Gettime();
                dataInput.VerId = "1";
                // The search is rebuilt from the same fields, then OrderState is forced through
                // ToInt and CustomerEmployeeId is set to the resolved clerk, so only that clerk's
                // orders are requested whatever the caller sent.
                var order = new WinOrderSearch();
                if (data.OrderSearch.IsNotEmpty())
                {
                    CommonMethod.Mapper(data.OrderSearch, ref order);
                }
                order.OrderState = (data.OrderSearch?.OrderState).ToInt();
                order.CustomerEmployeeId = clerkM.CustomerClerkId;
                dataInput.OrderSearch = order;
                // Without pagination the default is page 1, 10 rows, newest CreateDate first.
                if (data.Pagination == null)
                {
                    zbs_Client_References.ICyteVexOrderApiServiceReference.Pagination pagination = new zbs_Client_References.ICyteVexOrderApiServiceReference.Pagination
                    {
                        Page = 1,
                        Rows = 10,
                        Sidx = "CreateDate",
                        Sord = "Desc",
                    };
                    dataInput.Pagination = pagination;
                }
                else
                {
                    zbs_Client_References.ICyteVexOrderApiServiceReference.Pagination pagination = new zbs_Client_References.ICyteVexOrderApiServiceReference.Pagination();
                    CommonMethod.Mapper(data.Pagination, ref pagination);
                    dataInput.Pagination = pagination;
                }
                // UniqueId is cleared after signing; it is not part of the signature inputs.
                dataInput.Sign = ValidateHelper.GetOutSign(dataInput.Time, dataInput.Device, dataInput.UserId, dataInput.VerId, dataInput.OnlineMark);
                dataInput.UniqueId = "";
                var json = dataService.GetOrderList(dataInput);

                List<ResPlusOrderList> list = new List<ResPlusOrderList>();
                res.Code = json.Code;
                // Enrichment runs only when the remote call succeeds and returns at least one
                // order; otherwise an empty list is returned with the remote code.
                if (json.Code == zbs_Client_References.ICyteVexOrderApiServiceReference.Code.Success && json.Data.IsNotEmptyList())
                {
                    // Gathers the order ids, the distinct goods ids across all order entries, the
                    // local records for these orders that have ExpressState 2, and product details
                    // for those goods.
                    ZJDataInfoV2 dataInfos = new ZJDataInfoV2(client);

                    //订单ID集合
                    List<string> shopOrderIds = json.Data.Select(t => t.OrderId).ToList();
                    //订单商品集合
                    List<string> proIds = json.Data.SelectMany(t => t.OrderEntry).Select(a => a.GoodsId).Distinct().ToList();
                    //商品资源
                    var result = storeClientOrderTocIBLL.GetOrders(shopOrderIds, user.CustomerId).Where(t => t.ExpressState == 2);
                    //商品信息
                    List<SearchProductMainModel> proList = dataInfos.GetSearchProductMainModels(new ProductSearch { ProductId = proIds });
                    //去掉用户的手机中间四位变成****
                    ZJOrderInfoV2 orderInfos = new ZJOrderInfoV2(client);
                    // Consumer links for the listed orders supply the mobile numbers shown with
                    // each order.
                    var clerks = orderInfos.GetResClerkConsumerList(new ReqClerkConsumerModel
                    {
                        ShopOrderIds = shopOrderIds
                    }, client)?.Data;
                    // Masking applies only when the clerk has non-empty Attributes that lack
                    // "ShowConsumerPhoneMark"; empty Attributes leave numbers unmasked.
                    if (clerkM != null && !clerkM.Attributes.IsEmpty() && !clerkM.Attributes.Contains("ShowConsumerPhoneMark"))
                    {
                        foreach (var item in clerks)
                        {
                            if (item.Mobile.IsNotEmpty() && item.Mobile.Length > 3)
                            {
                                // Keeps the first three characters and anything from index 7 on:
                                // "13812345678" becomes "138****5678", and "12345" becomes
                                // "123****".
                                item.Mobile = item.Mobile.Substring(0, 3) + "****" + (item.Mobile.Length > 7 ? item.Mobile.Substring(7) : "");
                            }

                        }
                    }
                    // The final rows merge the remote orders with consumer links, product data and
                    // the shipped local records.
                    list = OwnDataConvertV2.GetResOrderList2(json.Data.ToList(), null, clerks, client, proList, result);

                }
                res.Data = list;
                // When the remote count is empty, RecordCount falls back to the number of rows in
                // this page.
                res.RecordCount = json.RecordCount.IsEmpty() ? (res.Data.Count()) : (int)json.RecordCount;

                res.Costtime = CommonHelper.TimerEnd(sw);
                Utils.WriteLog("used " + res.Costtime + "\t " + System.Reflection.MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // Costtime is set again here so the exception path also reports elapsed time.
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;

        }

        #endregion




    }
}
