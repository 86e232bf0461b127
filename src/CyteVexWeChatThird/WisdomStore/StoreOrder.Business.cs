/*
 * Serves the store's order list and order detail requests. Each method verifies the caller into
 * the shared client field, then builds a signed request for the remote order service from the
 * verified user. It then enriches the remote result with price models, product data and local
 * order records. Both methods set gold weight and processing fee to zero on entries whose goods
 * are in a flash sale. The detail path also adjusts shipping state, the payment label and a cached
 * payment state. Exceptions after verification are caught and returned inside the response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Common;
using evrador_Client_References.ICyteVexOrderApiServiceReference;
using WcfBaseEntity = evrador_Client_References.ICyteVexOrderApiServiceReference.WcfBaseEntity;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智慧门店-订单API接口
    /// </summary>
    public partial class StoreOrder : IStoreOrder
	{
        /// <summary>
        /// 订单列表
        /// </summary>
        /// <returns></returns>
        public ResListEntity<List<ResPlusOrderList>> GetOrderList(ReqPlusOrderList data)
        {
            var res = new ResListEntity<List<ResPlusOrderList>>().Create();
            // The verification result is kept in the class-level client field, and the user
            // lookup, price models, activity queries and config reads below all read it. It must
            // be assigned before any of them run.
            client = new VerificationHelp().Verification();

            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                var reqData = new ReqWinGetPlusOrderList();
                if (data.IsNotEmpty())
                {
                    // Copies matching properties of the incoming request onto the remote request.
                    // The nested search and pagination objects are mapped separately below into
                    // the service reference's own types.
                    CommonMethod.Mapper(data, ref reqData);
                }
                if (data?.OrderSearch.IsNotEmpty() == true)
                {
                    var search = new WinOrderSearch();
                    CommonMethod.Mapper(data.OrderSearch, ref search);
                    reqData.OrderSearch = search;
                }
                if (data?.Pagination.IsNotEmpty() == true)
                {
                    var pagination = new evrador_Client_References.ICyteVexOrderApiServiceReference.Pagination();
                    CommonMethod.Mapper(data.Pagination, ref pagination);
                    reqData.Pagination = pagination;
                }
                // Identity fields are set after mapping, so they overwrite anything the mapper
                // copied from the caller's request.
                var user = TjCommon.GetUser(client);
                reqData.UserId = user.CustomerId;
                reqData.Device = 34;
                reqData.OnlineMark = user.Token;
                reqData.Time = TjCommon.Gettime("0", 6);
                reqData.VerId = "1";

                #region 赋值给订单查询实体
                // The search is always scoped to the caller's machine id, replacing any value
                // sent. When the user has no machine, an empty string is used.
                var OrderSearch = reqData.OrderSearch ?? new WinOrderSearch();
                OrderSearch.CustomerEmployeeId = user?.Machine?.MachineId ?? "";
                reqData.OrderSearch = OrderSearch;
                // Without pagination, the query asks for page 1 with 10 rows, sorted by CreateDate
                // descending.
                if (reqData.Pagination == null)
                {
                    var defaultPagination = new evrador_Client_References.ICyteVexOrderApiServiceReference.Pagination
                    {
                        Page = 1,
                        Rows = 10,
                        Sidx = "CreateDate",
                        Sord = "Desc"
                    };
                    reqData.Pagination = defaultPagination;
                }
                #endregion

                // The signature is derived from Time, Device, UserId, VerId and OnlineMark, so it
                // is computed only after all five are final.
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);
                var result = dataService.GetOrderList(reqData);
                var plusOrderLists = new List<ResPlusOrderList>();
                // Enrichment runs only on a successful, non-empty remote result. Otherwise
                // plusOrderLists stays empty, the flash-sale loops do nothing, and the response
                // carries an empty list.
                if (result.Code == Code.Success && result.Data.IsNotEmptyList())
                {
                    Utils.WriteLog($"resData:{result.Data.ToJson()}",false);
                    var zj=new ZJDataInfo();
                    var costmodel = zj.GetClientAddPriceModels(client);
                    var orderids = result.Data.Select(t => t.OrderId).ToList();
                    // Goods ids from every entry of every order are deduplicated, so one product
                    // query covers the whole page.
                    var goodsids = result.Data.SelectMany(t => t.OrderEntry).Select(entry => entry.GoodsId).Distinct().ToList();
                    // Only local order records with ExpressState 2 are handed to the conversion
                    // step.
                    var orders = storeClientOrderTocIBLL.GetOrders(orderids, user.CustomerId).Where(t => t.ExpressState == 2);
                    Utils.WriteLog($"storeClientOrderTocIBLL.GetOrders:{orders.ToJson()}",false);

                    //查询这些订单里所有的商品
                    var prossearch=new ProductSearch();
                    prossearch.ProductId = goodsids;
                    var products = zj.GetSearchProductMainModels(prossearch);
                    Utils.WriteLog($"GetSearchProductMainModels:{products.ToJson()}", false);

                    // Converts the remote orders using the client's price models, the filtered
                    // local orders and the product data.
                    plusOrderLists = result.Data.ToList().GetResOrderList(costmodel, orders, products,client); //订单信息转换
                    Utils.WriteLog($"plusOrderLists:{plusOrderLists.ToJson()}", false);
                }

                //限时抢购，此订单里商品是否属于限时抢购商品，属于的话，金料克重、加工费设置为空
                var goodss = new List<string>();
                // Goods ids are gathered again from the converted orders for the flash-sale
                // lookup. Duplicates are not removed here.
                foreach (var orderitem in plusOrderLists)
                {
                    goodss.AddRange(orderitem.OrderEntry.Select(n => n.GoodsId));
                }
                var ActivityIBll = new ActivityInfo(client);
                var flashSales = ActivityIBll.GetFlashSaleInfo(goodss);
                Utils.WriteLog($"flashSales:{flashSales.ToJson()}", false);
                foreach (var orderitem in plusOrderLists)
                {
                    // The try sits inside the loop, so a failure on one order is logged and the
                    // loop moves on to the next. The rest of the list is still returned.
                    try
                    {
                        if (flashSales?.Count() > 0)
                        {
                            foreach (var item in orderitem.OrderEntry)
                            {
                                if (flashSales.Any(n => n.ProductId == item.GoodsId))
                                {
                                    item.GoldWeight = 00000.00000;
                                    item.AddFee = 0000000000.00;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.Info("flashSales;plusOrderLists ",ex.Message);
                    }

                }

                res.Data = plusOrderLists;
                // When the remote record count is empty, the count of the returned page is used.
                // For example, 3 orders with no count gives RecordCount 3.
                res.RecordCount = result.RecordCount.IsEmpty() ? res.Data.Count() : result.RecordCount;
                res.Costtime = CommonHelper.TimerEnd(sw);
                Utils.WriteLog(
                    $"used {res.Costtime}\t {MethodInfo.GetCurrentMethod().Name} ", false);
            }
            catch (Exception e)
            {
                // The error message includes the serialized request to help reproduce the failure.
                res.Error(new Exception($"{e.Message};ErrData:{data.ToJson()}"), MethodInfo.GetCurrentMethod().Name);
            }

            return res;            
        }

        /// <summary>
        /// 订单详情
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResPlusOrderEntry> GetOrderEntry(ReqPlusOrderEntry data)
        {
            var res = new ResEntity<ResPlusOrderEntry>();
            client = new VerificationHelp().Verification();

            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            // An empty request is rejected before any remote call. The client object carries the
            // Fail code and message into the response.
            if (data.IsEmpty())
            {
                client.Code = EnumCode.Fail;
                client.Msg = "参数不能为空";
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                var reqData = new ReqWinGetPlusOrderEntry();
                if (data.IsNotEmpty())
                {
                    CommonMethod.Mapper(data, ref reqData);
                }

                var user = TjCommon.GetUser(client);
                reqData.UserId = user.CustomerId;
                reqData.Device = 34;
                reqData.OnlineMark = user.Token;
                reqData.Time = TjCommon.Gettime("0", 6);
                reqData.VerId = "1";
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);
                var result = dataService.GetOrderEntry(reqData);
                // The remote code and message are copied first, so a remote failure reaches the
                // caller with Data set to null.
                res.Code = result.Code;
                res.Msg = result.Msg;
                if (result.Code == Code.Success)
                {
                    var zj = new ZJDataInfo();
                    var costmodel = zj.GetClientAddPriceModels(client);
                    var oldOrderState=storeClientOrderTocIBLL.GetEntity(reqData.OrderId);
                    // The local record's ExpressState takes precedence when it differs. For
                    // example, remote 1 and local 2 returns 2.
                    if (oldOrderState.IsNotEmpty() && result.Data.IsNotEmpty() && oldOrderState.ExpressState != result.Data.ExpressState)
                    {
                        result.Data.ExpressState = oldOrderState.ExpressState.ToInt();
                    }

                    // Unlike the list path, the entries here go through GetResOrderEntry with
                    // price models and products only.
                    var goodsids = result.Data.OrderEntry.Select(entry => entry.GoodsId).Distinct().ToList();
                    //查询这些订单里所有的商品
                    var prossearch = new ProductSearch();
                    prossearch.ProductId = goodsids;
                    var products = zj.GetSearchProductMainModels(prossearch);

                    res.Data = result.Data.GetResOrderEntry(costmodel,  products);
                    //判断是否显示待支付
                    var channe = new ReqCustomerRole();
                    // When the WxPayMark role flag is true, an order with OrderState 1 and a
                    // PaymentState other than 3 is relabelled as WaitPayment.
                    channe.ChannelId = "WxPayMark";
                    var cmconfig = new ZJCommonInfo(client);
                    var cmconfigrs = cmconfig.GetCustomerRoleMark(channe);
                    if (cmconfigrs.Data.ToBool() && res.Data.OrderState == 1 && res.Data.PaymentState != 3)
                    {
                        res.Data.OrderStateKey = "WaitPayment";
                        res.Data.OrderStateName = " 待付款";
                    }

                    //限时抢购，此订单里商品是否属于限时抢购商品，属于的话，金料克重、加工费设置为空
                    var ActivityIBll = new ActivityInfo(client);
                    // Uses the same flash-sale rule as the list: matching entries get zero gold
                    // weight and zero fee.
                    var flashSales = ActivityIBll.GetFlashSaleInfo(res.Data.OrderEntry.Select(n => n.GoodsId));
                    if (flashSales?.Count() > 0)
                    {
                        foreach (var item in res.Data.OrderEntry)
                        {
                            if (flashSales.Any(n => n.ProductId == item.GoodsId))
                            {
                                item.GoldWeight = 00000.00000;
                                item.AddFee = 0000000000.00;
                            }
                        }
                    }

                    // The cache key combines the customer code and the order id, so each
                    // customer's order has its own entry.
                    var redisKey = $"ToolWcfService_StoreOrder_OrderState_{user.CustomerEnCode}_{result.Data.OrderId}";
                    // When PaymentState is not 3, a non-empty cached value replaces it; for
                    // example, a cached "3" makes it 3. When it is already 3, the entry is removed
                    // once the payment date is more than 30 minutes old.
                    if (res.Data.PaymentState != 3)
                    {
                        var ResOrderPaId = redisCache.GetCache<string>(redisKey);
                        if (ResOrderPaId.IsNotEmpty())
                        {
                            res.Data.PaymentState = ResOrderPaId.ToInt();
                        }
                    }
                    else if (res.Data.PaymentDate.IsNotEmpty())
                    {
                        if (res.Data.PaymentDate.ToDate() < DateTime.Now.AddMinutes(-30))
                        {
                            redisCache.RemoveCache(redisKey);
                        }
                    }
                    // On success, this message replaces the message copied from the remote result.
                    res.Msg = "获取成功!";
                }
                else
                {
                    res.Data = null;
                }
                res.Costtime = CommonHelper.TimerEnd(sw);
                Utils.WriteLog(
                    $"used {res.Costtime}\t {MethodInfo.GetCurrentMethod().Name} ", false);
            }
            catch (Exception e)
            {
                // As in the list method, the serialized request is attached to the error.
                res.Error(new Exception($"{e.Message};ErrData:{data.ToJson()}"), MethodInfo.GetCurrentMethod().Name);
            }
            return res;            
        }

		
	}
}
