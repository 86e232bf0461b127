/*
 * Serves two order queries, a paged order list and a single order's detail, through the same
 * steps. Each verifies the caller and builds a signed request from the mapped input plus the
 * verified user's customer id and token and a fixed device and version. It then calls the remote
 * order service, adds product data looked up by goods id, converts the result with
 * OwnDataConvertV2, and sets GoldWeight and AddFee to zero on each line whose goods id appears in
 * the flash-sale info. Both methods store the verification result in the shared client field
 * before anything reads it. Failures are wrapped into the response together with the request
 * serialized as JSON.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using evrador_Client_References.ICyteVexOrderApiServiceReference;
using Pagination = evrador_Client_References.ICyteVexOrderApiServiceReference.Pagination;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 菜单W 历史订单 入口
    /// </summary>
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        /// <summary>
        /// 获取订单列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResPlusOrderList>> GetOrderList(ReqPlusOrderList data)
        {
            ResListEntity<List<ResPlusOrderList>> res = new ResListEntity<List<ResPlusOrderList>>().Create();
            // Verification runs first and its result is kept in the client field, which GetUser,
            // ActivityInfo and the converter read later; a non-success code returns at once with
            // that error and no timing.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch timespan = CommonHelper.TimerStart();
            try
            {
                ReqWinGetPlusOrderList _preTran = new ReqWinGetPlusOrderList();
                // Top-level fields are copied by mapping; the nested search and paging objects are
                // mapped separately below because the remote request uses its own types for them.
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper(data, ref _preTran);
                }
                if (data.OrderSearch.IsNotEmpty())
                {
                    WinOrderSearch winOrderSearch = new WinOrderSearch();
                    CommonMethod.Mapper(data.OrderSearch, ref winOrderSearch);
                    _preTran.OrderSearch = winOrderSearch;
                }
                if (data.Pagination.IsNotEmpty())
                {
                    Pagination pagination = new Pagination();
                    CommonMethod.Mapper(data.Pagination, ref pagination);
                    _preTran.Pagination = pagination;
                }
                ClientEntity user = TjCommon.GetUser(client);
                // These five fields feed the signature computed just before the call, so they must
                // all be assigned before GetOutSign runs and left unchanged afterwards.
                _preTran.UserId = user.CustomerId;
                _preTran.Device = 34;
                _preTran.OnlineMark = user.Token;
                _preTran.Time = TjCommon.Gettime("0", 6);
                _preTran.VerId = "1";
                // The caller's search criteria are kept, or created if absent, but
                // CustomerEmployeeId is always overwritten with the user's machine id, or with an
                // empty string when user, Machine or MachineId is null.
                WinOrderSearch orderSearch = _preTran.OrderSearch??new WinOrderSearch();
                orderSearch.CustomerEmployeeId = user?.Machine?.MachineId ?? "";
                _preTran.OrderSearch = orderSearch;
                // Without paging input, the first page of ten rows is requested, sorted by
                // CreateDate descending.
                if (_preTran.Pagination == null)
                {
                    _preTran.Pagination = new Pagination
                    {
                        Page = 1,
                        Rows = 10,
                        Sidx = "CreateDate",
                        Sord = "Desc"
                    };
                }
                _preTran.Sign = ValidateHelper.GetOutSign(_preTran.Time, _preTran.Device, _preTran.UserId, _preTran.VerId, _preTran.OnlineMark);
                WcfResultExtendEntityOfArrayOfResWinGetPlusOrderListYSshX9Ua preData = dataService.GetOrderList(_preTran);
                List<ResPlusOrderList> plusOrderLists = new List<ResPlusOrderList>();
                // Enrichment runs only on a success code with a non-empty list; otherwise
                // plusOrderLists stays empty and the flash-sale loop below has nothing to change.
                if (preData.Code == Code.Success && preData.Data.IsNotEmptyList())
                {
                    Utils.WriteLog("resData:" + preData.Data.ToJson());
                    ZJDataInfoV2 jsm = new ZJDataInfoV2(null);
                    // skuids holds order ids; they select this customer's local orders, kept only
                    // when ExpressState equals 2. proids gathers distinct goods ids across all
                    // entries, e.g. entries A,B and B,C give A,B,C, for a single product search.
                    var skuids = preData.Data.Select(t => t.OrderId).ToList();
                    var proids = preData.Data.SelectMany(t => t.OrderEntry).Select(a => a.GoodsId).Distinct().ToList();
                    var clientOrders = storeClientOrderTocIBLL.GetOrders(skuids, user.CustomerId).Where(t => t.ExpressState == 2);
                    Utils.WriteLog("storeClientOrderTocIBLL.GetOrders:" + clientOrders.ToJson());
                    var dataProduct = jsm.GetSearchProductMainModels(new ProductSearch { ProductId = proids }, null, null);
                    Utils.WriteLog("GetSearchProductMainModels:" + dataProduct.ToJson());
                    plusOrderLists = OwnDataConvertV2.GetResOrderList(preData.Data.ToList(), null, clientOrders, dataProduct, client);
                    Utils.WriteLog("plusOrderLists:" + plusOrderLists.ToJson());
                }
                // Goods ids come from the converted list, not the remote data, and may repeat; an
                // empty list still leads to a flash-sale query with no ids.
                var productIds = new List<string>();
                foreach (var item in plusOrderLists)
                {
                    productIds.AddRange(item.OrderEntry.Select(n => n.GoodsId));
                }
                var flashSales = new ActivityInfo(client).GetFlashSaleInfo(productIds);
                Utils.WriteLog("flashSales:" + flashSales.ToJson());
                foreach (var item in plusOrderLists)
                {
                    // An exception while processing one order is logged and skipped, so the
                    // remaining orders are still processed.
                    try
                    {
                        if (flashSales?.Count > 0)
                        {
                            foreach (var item2 in item.OrderEntry)
                            {
                                if (flashSales.Any(n => n.ProductId == item2.GoodsId))
                                {
                                    item2.GoldWeight = 0;
                                    item2.AddFee = 0;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.Info("flashSales;plusOrderLists ", ex.Message);
                    }
                }
                res.Data = plusOrderLists;
                // RecordCount falls back to the number of returned orders when the remote count is
                // empty, e.g. three orders and no count give 3.
                res.RecordCount = preData.RecordCount.IsEmpty() ? res.Data.Count() : preData.RecordCount;

                res.Costtime = CommonHelper.TimerEnd(timespan);
                Utils.WriteLog("used " + res.Costtime + "\t " + System.Reflection.MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                // The error carries the exception message, the serialized request and the current
                // method's name; Costtime is set only when the try block completes.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取订单详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResPlusOrderEntry> GetOrderEntry(ReqPlusOrderEntry data)
        {
            ResEntity<ResPlusOrderEntry> res = new ResEntity<ResPlusOrderEntry>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            // Unlike the list method, an empty request is rejected before the timer starts, by
            // setting code Fail and a message on the shared client result.
            if (data.IsEmpty())
            {
                client.Code = EnumCode.Fail;
                client.Msg = "参数不能为空";
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch timespan = CommonHelper.TimerStart();
            try
            {
                ReqWinGetPlusOrderEntry _preTran = new ReqWinGetPlusOrderEntry();
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper(data, ref _preTran);
                }
                ClientEntity user = TjCommon.GetUser(client);
                _preTran.UserId = user.CustomerId;
                _preTran.Device = 34;
                _preTran.OnlineMark = user.Token;
                _preTran.Time = TjCommon.Gettime("0", 6);
                _preTran.VerId = "1";
                _preTran.Sign = ValidateHelper.GetOutSign(_preTran.Time, _preTran.Device, _preTran.UserId, _preTran.VerId, _preTran.OnlineMark);
                WcfResultExtendEntityOfResWinGetPlusOrderEntryYSshX9Ua preData = dataService.GetOrderEntry(_preTran);
                // Code and Msg are copied from the remote result; on success Msg is replaced at
                // the end, and on failure Data is set to null.
                res.Code = preData.Code;
                res.Msg = preData.Msg;
                if (preData.Code == Code.Success)
                {
                    ZJDataInfoV2 jsm = new ZJDataInfoV2(null);
                    // The locally stored order's ExpressState, converted with ToInt, replaces the
                    // remote value when both orders exist and the values differ.
                    var localOrder = storeClientOrderTocIBLL.GetEntity(_preTran.OrderId);
                    if (localOrder.IsNotEmpty() && preData.Data.IsNotEmpty())
                    {
                        if (localOrder.ExpressState != preData.Data.ExpressState)
                        {
                            preData.Data.ExpressState = localOrder.ExpressState.ToInt();
                        }
                    }
                    var proids = preData.Data.OrderEntry.Select(a => a.GoodsId).Distinct().ToList();
                    var dataProduct = jsm.GetSearchProductMainModels(new ProductSearch { ProductId = proids }, null, null);
                    res.Data = OwnDataConvertV2.GetResOrderEntry(preData.Data, null, dataProduct, client);
                    // When the customer role mark for channel WxPayMark converts to true, an order
                    // with OrderState 1 and a PaymentState other than 3 gets the state key
                    // WaitPayment and its matching display name.
                    if (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "WxPayMark" }).Data.ToBool() && res.Data.OrderState == 1 && res.Data.PaymentState != 3)
                    {
                        res.Data.OrderStateKey = "WaitPayment";
                        res.Data.OrderStateName = " 待付款";
                    }
                    // The same flash-sale rule as the list applies here, checked directly against
                    // this order's entries.
                    var flashSales = new ActivityInfo(client).GetFlashSaleInfo(res.Data.OrderEntry.Select(n => n.GoodsId));
                    if (flashSales?.Count > 0)
                    {
                        foreach (var item in res.Data.OrderEntry)
                        {
                            if (flashSales.Any(n => n.ProductId == item.GoodsId))
                            {
                                item.GoldWeight = 0;
                                item.AddFee = 0;
                            }
                        }
                    }
                    // The cache key combines the customer encode and the order id. When
                    // PaymentState is not 3, a non-empty cached string replaces PaymentState. When
                    // PaymentState is 3 and the payment date is more than 30 minutes before now,
                    // the key is removed; e.g. paid at 10:00 and viewed at 10:31 removes it,
                    // viewed at 10:20 keeps it.
                    string key = "ToolWcfService_StoreOrder_OrderState_" + user.CustomerEnCode + "_" + preData.Data.OrderId;
                    if (res.Data.PaymentState != 3)
                    {
                        string state = redisCache.GetCache<string>(key);
                        if (state.IsNotEmpty())
                        {
                            res.Data.PaymentState = state.ToInt();
                        }
                    }
                    else if (res.Data.PaymentDate.IsNotEmpty())
                    {
                        if (res.Data.PaymentDate.ToDate() < DateTime.Now.AddMinutes(-30))
                        {
                            redisCache.RemoveCache(key);
                        }
                    }
                    res.Msg = "获取成功!";
                }
                else
                {
                    res.Data = null;
                }

                res.Costtime = CommonHelper.TimerEnd(timespan);
                Utils.WriteLog("used " + res.Costtime + "\t " + System.Reflection.MethodBase.GetCurrentMethod().Name + " ");
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

    }
}
