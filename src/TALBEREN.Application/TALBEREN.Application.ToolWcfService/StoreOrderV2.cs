/*
 * Serves the store's order list and single-order detail. Each call first verifies the caller into
 * the shared client field, which every later helper receives. The list call resolves the customer,
 * narrows the search by staff role and a preset date window, and pages orders from the order BLL.
 * It then loads entry lines, certificate categories, clerk-consumer pairs and, for the 2.0 mall
 * app, product data, and hands them to OrderDataConvertV2. The detail call finds one order by id
 * or number, gathers the same kinds of data plus gold prices, converts them, derives profit and
 * may relabel unpaid orders. Both calls zero gold weight and added fee on flash-sale entries and
 * turn exceptions into an error result carrying the request as JSON.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单商城版本共同服务
    /// </summary>
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        /// <summary>
        /// 获取订单列表 *已增加会员内购和限额控制*
        /// </summary>
        public ResEntity<List<ResPlusOrderListModel>> GetStoreOrderList(ReqOrderListCondition data)
        {
            ResEntity<List<ResPlusOrderListModel>> res = new ResEntity<List<ResPlusOrderListModel>>();
            // Verification overwrites the shared client field; every helper below reads the caller
            // from it, so this must run before anything else.
            client = new VerificationHelp().Verification();

            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }

            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();

            // Both search and paging objects are required up front, so later code can write into
            // OrderSearch without creating it first.
            if (data.OrderSearch == null)
            {
                res.Code = EnumCode.其他错误;
                res.Msg = "查询参数不能为null！";
                return res;
            }
            if (data.Pagination == null)
            {
                res.Code = EnumCode.其他错误;
                res.Msg = "分页参数不能为null！";
                return res;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                // An explicit CustomerId in the request wins; otherwise the verified user's own
                // customer is used, and the result is written back so Mapper copies it into the
                // query.
                var customId = data.CustomerId.IsEmpty() ? user.CustomerId : data.CustomerId;

                if (customId.IsEmpty())
                {
                    res.Code = EnumCode.其他错误;
                    res.Msg = "账号无效！";
                    return res;
                }
                data.CustomerId = customId;

                #region 需求:商城2.0-员工零售-我的订单查询功能细化
                // Staff-retail narrowing applies only to 2.0 mall calls that do not ask about one
                // consumer through UniqueId.
                if (string.IsNullOrEmpty(data.UniqueId) && StoreCommon.GetCurrAppId(client) == (int)AppType.智慧商城2_0)
                {
                    // With neither a link mark nor a clerk id, the request is treated as the
                    // MachineID view, so by default results are limited to the caller's own
                    // machine.
                    if (data.OrderLinkMark == null && string.IsNullOrEmpty(data.CustomerClerkId))
                    {
                        data.OrderLinkMark = (int)OrderLinkMarkType.总部后台查看MachineID;
                    }

                    // Each handled mark either restricts orders to the caller's MachineId as
                    // CustomerEmployeeId or ends early; any other mark value leaves the search
                    // unrestricted here.
                    switch (data.OrderLinkMark)
                    {
                        case (int)OrderLinkMarkType.专卖店后台查看JBH001:
                            // The shop-backend view restricts to the caller's machine only when no
                            // clerk is named; with a clerk id the search is left as sent.
                            if (string.IsNullOrEmpty(data.CustomerClerkId))
                            {
                                data.OrderSearch = data.OrderSearch ?? new ResOrderSearch();
                                data.OrderSearch.CustomerEmployeeId = user.Machine.MachineId;
                            }
                            break;
                        case (int)OrderLinkMarkType.仅员工自己查看我的订单:
                            // In the own-orders-only view, asking for a specific clerk returns
                            // success with no data and never queries the database.
                            if (data.CustomerClerkId.IsNotEmpty())
                            {
                                res.Costtime = CommonHelper.TimerEnd(stopWatch);
                                res.Code = EnumCode.成功;
                                res.Data = null;
                                return res;
                            }
                            else
                            {
                                data.OrderSearch = data.OrderSearch ?? new ResOrderSearch();
                                data.OrderSearch.CustomerEmployeeId = user.Machine.MachineId;
                            }
                            break;
                        case (int)OrderLinkMarkType.总部后台查看MachineID:
                            data.OrderSearch = data.OrderSearch ?? new ResOrderSearch();
                            data.OrderSearch.CustomerEmployeeId = user.Machine.MachineId;
                            break;
                    }
                }
                #endregion

                StoreClientOrderEntryTocBLL storeClientOrderEntryBLL = new StoreClientOrderEntryTocBLL();
                Pagination pagination = ConvertObject.ComparePage(data.Pagination);
                List<string> queryJson = new List<string>();
                ReqPlusOrderList ReqData = new ReqPlusOrderList();
                data.Mapper(ref ReqData);
                ReqData.OrderSearch = data.OrderSearch;
                // Clerk ids are copied only when the list has entries, so an empty list does not
                // replace whatever Mapper set.
                if (data.CustomerClerkIds.IsNotEmptyList())
                {
                    ReqData.CustomerClerkIds = data.CustomerClerkIds;
                }
                if (data.CreateDateMark.IsNotEmpty())
                {
                    // Maps CreateDateMark 1 to 4 onto windows ending tomorrow: 1 starts two days
                    // back, 2 one month, 3 three months, 4 six months. With today as D, mark 1
                    // yields D-2 to D+1 as yyyy-MM-dd strings.
                    Dictionary<int, SearchValue> dics = new Dictionary<int, SearchValue>()
                    {
                        {1,new SearchValue{ StartValue=DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd"), EndVallue= DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), InputType="string" } },
                        {2,new SearchValue{ StartValue=DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd"), EndVallue= DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), InputType="string" } },
                        {3,new SearchValue{ StartValue=DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd"), EndVallue= DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), InputType="string" } },
                        {4,new SearchValue{ StartValue=DateTime.Now.AddMonths(-6).ToString("yyyy-MM-dd"), EndVallue= DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"), InputType="string" } },
                    };

                    // For a mark outside 1 to 4, FirstOrDefault yields a default pair whose Value
                    // is null, so the date filter is skipped.
                    var date = dics.Where(t => t.Key == data.CreateDateMark).FirstOrDefault().Value;
                    if (date.IsNotEmpty())
                    {
                        if (ReqData.OrderSearch.IsEmpty())
                        {
                            ReqData.OrderSearch = new ResOrderSearch();
                        }
                        ReqData.OrderSearch.CreateDateStart = date.StartValue;
                        ReqData.OrderSearch.CreateDateEnd = date.EndVallue;
                    }
                }
                // Copied after the switch, so a mark defaulted above also reaches the query.
                if (data.OrderLinkMark.IsNotEmpty())
                {
                    ReqData.OrderLinkMark = data.OrderLinkMark;
                }
                // Returns one page of orders; pagination is passed in and is read again later for
                // the total record count.
                IEnumerable<ClientOrderTocEntity> dbOrderList = storeClientOrderTocIBLL.GetOrderList(ReqData, pagination, queryJson);
                var orderIds = dbOrderList.Select(x => x.OrderId).ToList();
                // An empty page returns an empty list with count 0 before any entry, product or
                // consumer lookups.
                if (!orderIds.IsNotEmptyList())
                {
                    res.Data = new List<ResPlusOrderListModel>();
                    res.RecordCount = 0;
                    res.Msg = "获取成功！";
                    return res;
                }
                // Entry lines for the whole page are loaded in one query, filtered by the page's
                // order ids joined through Str.Splice and serialised to JSON.
                var queryJsonEntry = new { OrderId = Str.Splice(orderIds, ",", "") };
                IEnumerable<ClientOrderEntryTocEntity> OrderEntryList = storeClientOrderEntryBLL.GetOrderEntitiesByQuery(queryJsonEntry.ToJson());

                var certificateCategoryList = dataCenter.GetCertificateCategoryList("");

                List<ResClerkConsumerModel> clerkConsumers = new List<ResClerkConsumerModel>();
                // Only orders whose UniqueId is not the empty string contribute to the
                // clerk-consumer lookup.
                var uniqueIds = dbOrderList.Where(t => t.UniqueId != "").Select(t => t.UniqueId).ToList();

                if (!uniqueIds.IsNotEmptyList())
                {
                    res.Msg = "订单无顾问及顾客信息！";
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    res.Code = EnumCode.成功;
                    res.Data = null;
                }
                else
                {
                    // One lookup covers all orders on the page, scoped to the resolved customer
                    // and the comma-joined UniqueIds.
                    clerkConsumers = new ClientConsumerMainBLL().GetResClerkConsumerList(new { CustomerManageId = data.CustomerId, UniqueId = string.Join(",", uniqueIds) }.ToJson());
                }

                ZJDataInfoV2 zJDataInfoV2 = new ZJDataInfoV2(null);
                // Distinct goods ids across all entry lines feed both the product lookup and the
                // flash-sale check.
                var proIds = OrderEntryList.Select(a => a.GoodsId).Distinct().ToList();


                List<ResPlusOrderListModel> resPlusOrderList = new List<ResPlusOrderListModel>();
                

                int appId = StoreCommon.GetCurrAppId(client);
                // The 2.0 mall app gets product main models merged into its order rows; other apps
                // use the custom converter, which takes no product data.
                if (appId == (int)AppType.智慧商城2_0)
                {
                    List<SearchProductMainModel> resProduct = zJDataInfoV2.GetSearchProductMainModels(new ProductSearch() { ProductId = proIds });
                    resPlusOrderList = OrderDataConvertV2.ResToPlusOrderList(dbOrderList, OrderEntryList, new List<CustomerPlusEntity>(), certificateCategoryList, clerkConsumers, null, client, resProduct);
                }
                else
                {
                    resPlusOrderList = OrderDataConvertV2.ResToCustomPlusOrderList(dbOrderList, OrderEntryList, new List<CustomerPlusEntity>(), certificateCategoryList, clerkConsumers, null, client);
                }

                // Flash-sale lookup runs once for the page's goods ids. Every order entry whose
                // GoodsId is on sale gets GoldWeight "0" and AddFee 0 in the returned rows.
                if (appId == (int)AppType.智慧商城2_0)
                {
                    ActivityInfo activityInfo = new ActivityInfo(client);
                    var flashSaleInfos = activityInfo.GetFlashSaleInfo(proIds);
                    foreach (var order in resPlusOrderList)
                    {
                        if (flashSaleInfos?.Count > 0)
                        {
                            foreach (var item in order.OrderEntry)
                            {
                                if (flashSaleInfos.Any(n => n.ProductId == item.GoodsId))
                                {
                                    item.GoldWeight = "0"; item.AddFee = 0;
                                }
                            }
                        }
                    }
                }

                res.Data = resPlusOrderList;
                // Total count comes from the pagination object passed to GetOrderList, not from
                // the length of this page.
                res.RecordCount = pagination.records;
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                // The error keeps the original message, appends the whole request as JSON, and
                // tags it with this method's name.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 商城订单详情
        /// </summary>
        public ResEntity<ResPlusOrderModel> GetStoreOrderEntry(ReqPlusOrderEntry data)
        {
            // Verification and stopwatch follow the same order as the list call; returns before
            // the stopwatch starts carry no cost time.
            ResEntity<ResPlusOrderModel> res = new ResEntity<ResPlusOrderModel>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            // Either OrderId or OrderNo must be given; the message names only OrderId.
            if (data.OrderId.IsEmpty() && data.OrderNo.IsEmpty())
            {
                res.Code = EnumCode.其他错误;
                res.Msg = "参数OrderId不能为空！";
                res.Data = null;
                return res;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                var customId = data.CustomerId.IsEmpty() ? user.CustomerId : data.CustomerId;
                if (customId.IsEmpty())
                {
                    res.Code = EnumCode.其他错误;
                    res.Msg = "账号无效！";
                    return res;
                }
                data.CustomerId = customId;
                // A resolved customer id with no account record is rejected as not logged in.
                if (dataCenter.GetAccountInfo(data.CustomerId) == null)
                {
                    res.Code = EnumCode.其他错误;
                    res.Msg = "请先登录！";
                    res.Data = null;
                    return res;
                }
                StoreClientOrderTocBLL storeClientOrderBLL = new StoreClientOrderTocBLL();
                StoreClientOrderEntryTocBLL storeClientOrderEntryBLL = new StoreClientOrderEntryTocBLL();
                // When only OrderNo was sent, it is placed in OrderId, and GetOrder then looks the
                // order up by that value together with customer and UniqueId.
                if (data.OrderId.IsEmpty())
                {
                    data.OrderId = data.OrderNo;
                }
                var orderInfo = storeClientOrderBLL.GetOrder(data.OrderId, data.CustomerId, data.UniqueId);
                if (orderInfo == null)
                {
                    res.Code = EnumCode.其他错误;
                    res.Msg = "没有找到您的定单！";
                    res.Data = null;
                    return res;
                }

                #region 传过来的非加盟客户查看自己订单时，把订单里的UniqueId更改回来
                // A franchise-customer order stored without UniqueId takes the caller's UniqueId
                // and is saved at once. This read call can therefore change the stored order.
                if (orderInfo.UniqueId.IsEmpty() && orderInfo.OrderCategory == (int)OrderType.加盟商客户订单 && data.UniqueId.IsNotEmpty())
                {
                    orderInfo.UniqueId = data.UniqueId;
                    storeClientOrderBLL.SaveEntity(orderInfo.OrderId, orderInfo);
                }
                #endregion

                // The single order id goes through the same OrderId filter shape the list call
                // uses, so the same entry query serves both.
                List<string> queryJson = new List<string>();
                queryJson.Add(orderInfo.OrderId);
                var queryJsonEntry = new { OrderId = Str.Splice(queryJson, ",", "") };
                IEnumerable<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientOrderEntryTocEntity> OrderEntryList = storeClientOrderEntryBLL.GetOrderEntitiesByQuery(queryJsonEntry.ToJson());

                var customerPlusEntity = dataCenter.GetAccountPLUSInfoForUserId(data.CustomerId);

                var certificateCategory = new CertificateCategoryEntity();
                // The certificate category is loaded only when the account has a PLUS record with
                // a certificate id. Otherwise an empty entity is passed on; FirstOrDefault can
                // also return null when nothing matches.
                if (customerPlusEntity != null && !string.IsNullOrEmpty(customerPlusEntity.PlusCertificateId))
                {
                    certificateCategory = dataCenter.GetCertificateCategoryList(customerPlusEntity.PlusCertificateId).FirstOrDefault();
                }

                var goodsIds = OrderEntryList.Select(x => x.GoodsId).Distinct().ToList();

                ZJDataInfoV2 zJDataInfoV2 = new ZJDataInfoV2(client);
                List<SearchProductMainModel> resProduct = null;
                int appId = StoreCommon.GetCurrAppId(client);
                // Product data is fetched only for the 2.0 mall app; other apps pass null to the
                // converter.
                if (appId == (int)AppType.智慧商城2_0)
                {
                    resProduct = zJDataInfoV2.GetSearchProductMainModels(new ProductSearch() { ProductId = goodsIds });
                }

                List<ResClerkConsumerModel> clerkConsumers = new List<ResClerkConsumerModel>();
                // Without a UniqueId the clerk-consumer list stays empty. The success code and
                // message set here are replaced further down on the normal path.
                if (orderInfo.UniqueId.IsEmpty())
                {
                    res.Msg = "订单无顾问及顾客信息！";
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    res.Code = EnumCode.成功;
                    res.Data = null;
                }
                else
                {
                    clerkConsumers = new ClientConsumerMainBLL().GetResClerkConsumerList(new { CustomerManageId = data.CustomerId, UniqueId = orderInfo.UniqueId }.ToJson());
                }

                ResPlusOrderModel resPlusOrderModel = new ResPlusOrderModel();
                ZJCommonInfo zJDataInfoV0 = new ZJCommonInfo(client);
                // Base gold prices are fetched on every detail call and passed to the converter
                // with the order, entries and certificate category.
                var goldPriceList = zJDataInfoV0.GetBaseGoldPrice().Data;
                OrderDataConvertV2.GetResPlusOrderModel(orderInfo, OrderEntryList, certificateCategory, goldPriceList, clerkConsumers, ref resPlusOrderModel, null, client, resProduct);
                // Profit is sell minus cost, rounded to two places away from zero; for example,
                // sell 1200.50 and cost 980.25 gives 220.25.
                resPlusOrderModel.TotalProfitPrice = Math.Round(orderInfo.TotalSellPrice.ToDouble() - orderInfo.TotalCostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero);
                // The nullable coupon total is copied only when positive; null or zero leaves the
                // converter's value in place.
                if (orderInfo.TotalCouponPrice > 0)
                {
                    resPlusOrderModel.TotalCouponPrice = orderInfo.TotalCouponPrice.Value;
                }

                // When the WxPayMark role flag is on, an unpaid order that is not refunded is
                // relabelled WaitPayment with the label text shown.
                if (zJDataInfoV0.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "WxPayMark" }).Data.ToBool()
                    && resPlusOrderModel.OrderState == (int)OrderStateEnum.未付款
                    && resPlusOrderModel.PaymentState != (int)OrderPaymentStateEnum.已退款
                    )
                {
                    resPlusOrderModel.OrderStateKey = "WaitPayment";
                    resPlusOrderModel.OrderStateName = " 待付款";
                }

                // Same flash-sale zeroing as the list call, but the goods ids come from the
                // converted entries, and GoldWeight is numeric here.
                if (appId == (int)AppType.智慧商城2_0)
                {
                    ActivityInfo activityInfo = new ActivityInfo(client);
                    var flashSaleInfos = activityInfo.GetFlashSaleInfo(resPlusOrderModel.OrderEntry.Select(n => n.GoodsId));
                    if (flashSaleInfos?.Count > 0)
                    {
                        foreach (var item in resPlusOrderModel.OrderEntry)
                        {
                            if (flashSaleInfos.Any(n => n.ProductId == item.GoodsId))
                            {
                                item.GoldWeight = 0; item.AddFee = 0;
                            }
                        }
                    }
                }

                res.Data = resPlusOrderModel;
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Cost time is set after the try block, so it covers both the success path and the
            // exception path.
            res.Costtime = CommonHelper.TimerEnd(stopWatch);
            return res;
        }
    }
}
