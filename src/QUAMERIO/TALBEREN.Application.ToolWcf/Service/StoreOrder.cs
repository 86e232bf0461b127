/*
 * Serves a store's order list and single-order detail as service calls, each returning its data, a
 * message and a code in a response envelope. Both methods first run interface verification and
 * store the result in the shared client field. Every later helper receives that field as
 * this.client, while a local variable named client inside each try block shadows it. The order
 * rows, their entries, certificate categories, consultant and customer data, add-price models and,
 * for app id 2, product search models are merged by OrderDataConvert. Flash-sale goods then have
 * their gold weight and add fee zeroed.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单
    /// </summary>
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// 订单列表获取
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResPlusOrderListModel>> GetStoreOrderList(ReqOrderListCondition data)
        {
            // Failures are reported in the envelope and are not thrown: verification and parameter
            // errors return early, and anything thrown inside the try block is caught and turned
            // into an error response.
            var response = new ResEntity<List<ResPlusOrderListModel>>();
            //接口鉴权
            client = new VerificationHelp().Verification();
            // Any code other than Success stops the call before the timer starts or the request is
            // read, and the verification result is copied into the response.
            if (client.Code != EnumCode.Success)
            {
                response.Error(client);
                return response;
            }
            Stopwatch sw = CommonHelper.TimerStart();
            //传入类别为空时查询
            if (data.OrderSearch == null)
            {
                response.Code = EnumCode.ParameterError;
                response.Msg = "查询参数不能为null！";
                return response;
            }
            if (data.Pagination == null)
            {
                response.Code = EnumCode.ParameterError;
                response.Msg = "分页参数不能为null！";
                return response;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                // An explicit CustomerId in the request wins over the verified user's own
                // CustomerId. The chosen value is written back into data so that the mapping into
                // param and the consultant lookup below use the same customer.
                string customerId = data.CustomerId.IsEmpty() ? client.CustomerId : data.CustomerId;
                if (customerId.IsEmpty())
                {
                    response.Code = EnumCode.ParameterError;
                    response.Msg = "账号无效！";
                    return response;
                }
                data.CustomerId = customerId;
                var storeCustomerOrderEntryTocBLL = new StoreClientOrderEntryTocBLL();
                Pagination pagination = data.Pagination.ComparePage();
                List<string> _classes = new List<string>();
                var searchStr = data.OrderSearch.SearchString.IsNotEmpty();//name or code like
                var param = new ReqPlusOrderList() { };
                // Mapper fills param from the request, and OrderSearch is then assigned again
                // explicitly.
                data.Mapper(ref param);
                param.OrderSearch = data.OrderSearch;
                if (data.CustomerClerkIds.IsNotEmptyList())
                {
                    param.CustomerClerkIds = data.CustomerClerkIds;
                }
                //创建日期筛选
                if (data.CreateDateMark.IsNotEmpty())
                {
                    // Each mark from 1 to 4 picks a window that ends at tomorrow's date, so the
                    // whole current day lies before the end value. Mark 1 starts two days back, 2
                    // one month back, 3 three months back and 4 six months back. With mark 3, the
                    // start is today's date moved back three months.
                    var ranges = new Dictionary<int, SearchValue>() {
                        { 1,new SearchValue() { StartValue = DateTime.Now.AddDays( -2).ToString("yyyy-MM-dd"), EndVallue = DateTime.Now.AddDays( 1).ToString("yyyy-MM-dd"),InputType="string"}},
                        { 2,new SearchValue() { StartValue = DateTime.Now.AddMonths( -1).ToString("yyyy-MM-dd"), EndVallue = DateTime.Now.AddDays( 1).ToString("yyyy-MM-dd"),InputType="string"}},
                        { 3,new SearchValue() { StartValue = DateTime.Now.AddMonths( -3).ToString("yyyy-MM-dd"), EndVallue = DateTime.Now.AddDays( 1).ToString("yyyy-MM-dd"),InputType="string"}},
                        { 4,new SearchValue() { StartValue = DateTime.Now.AddMonths( -6).ToString("yyyy-MM-dd"), EndVallue = DateTime.Now.AddDays( 1).ToString("yyyy-MM-dd HH:mm:ss"),InputType="string"} } };
                    // A mark outside 1–4 matches no key, so FirstOrDefault returns a default pair
                    // whose Value is null, and that value is checked before use.
                    var range = ranges.FirstOrDefault(t => t.Key == data.CreateDateMark).Value;
                    if (range.IsNotEmpty())
                    {
                        // The window is written onto OrderSearch, which is created first if it is
                        // empty, so it overrides any CreateDateStart or CreateDateEnd the caller
                        // sent.
                        if (param.OrderSearch.IsEmpty())
                        {
                            param.OrderSearch = new ResOrderSearch();
                        }
                        param.OrderSearch.CreateDateStart = range.StartValue;
                        param.OrderSearch.CreateDateEnd = range.EndVallue;
                    }
                }

                if (data.OrderLinkMark.IsNotEmpty())
                {
                    param.OrderLinkMark = data.OrderLinkMark;
                }

                //获取订单列表
                var orders = storeClientOrderTocIBLL.GetOrderList(param, pagination, _classes);
                var _OrderIds = orders.Select(x => x.OrderId).ToList();
                // With no orders on this page, an empty list and a zero count are returned at
                // once, and none of the entry, consultant or product lookups run.
                if (!_OrderIds.IsNotEmptyList())
                {
                    response.Data = new List<ResPlusOrderListModel>();
                    response.RecordCount = 0;
                    response.Msg = "获取成功！";
                    return response;
                }
                // Entries for every order on the page are fetched in one call, with the order ids
                // passed as a single ids field of a JSON query.
                var data1 = storeCustomerOrderEntryTocBLL.GetOrderEntitiesByQuery(new
                {
                    ids = _OrderIds.Splice(",")
                }.ToJson());
                var certificateCategoryList = dataCenter.GetCertificateCategoryList("");
                var _GoodIds = data1.Select(x => x.GoodsId).ToList();

                var _clerkConsumer = new List<ResClerkConsumerModel>();
                // Only orders whose UniqueId is not the empty string contribute consultant ids to
                // the lookup.
                var _clerkIds = orders.Where(t => t.UniqueId != "").Select(t => t.UniqueId).ToList();
                // With no consultant ids, the message and code are set and processing continues
                // with an empty consultant list.
                if (!_clerkIds.IsNotEmptyList())
                {
                    response.Msg = "订单无顾问及顾客信息！";
                    response.Costtime = CommonHelper.TimerEnd(sw);
                    response.Code = EnumCode.Success;
                    response.Data = null;
                }
                else
                {
                    // The consultant and customer lookup is scoped by the customer id and by the
                    // comma-joined consultant ids.
                    _clerkConsumer = new ClientConsumerMainBLL().GetResClerkConsumerList(new
                    {
                        keyWords = data.CustomerId,
                        clerkIds = string.Join(",", _clerkIds)
                    }.ToJson());
                }
                //附加定义
                var web = new ZJDataInfo(null);

                var clientAddPriceModels = web.GetClientAddPriceModels(this.client);
                var goodsIds = data1.Select(a => a.GoodsId).Distinct().ToList();
                List<SearchProductMainModel> searchProductModels = null;
                int appid = StoreCommon.GetCurrAppId(this.client);
                // Product search models are loaded only when the current app id is 2; for any
                // other app, null is passed to the converter.
                if (appid == 2)
                {
                    searchProductModels = web.GetSearchProductMainModels(new ProductSearch() { ProductId = goodsIds });
                }
                var result = OrderDataConvert.ResToPlusOrderList(orders, data1, new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CustomerPlusEntity>(), certificateCategoryList, _clerkConsumer, clientAddPriceModels, this.client, searchProductModels);

                if (appid == 2)
                {
                    var flashSaleInfos = new ActivityInfo(this.client).GetFlashSaleInfo(goodsIds); //限时抢购属性处理
                    foreach (var item in result)
                    {
                        // The flash-sale list is fetched once for all goods on the page, and each
                        // entry whose GoodsId appears in it gets a gold weight of "0" and an add
                        // fee of 0.
                        if (flashSaleInfos?.Count > 0)
                        {
                            foreach (var entry in item.OrderEntry)
                            {
                                if (flashSaleInfos.Any(n => n.ProductId == entry.GoodsId))
                                {
                                    entry.GoldWeight = "0";
                                    entry.AddFee = 0;
                                }
                            }
                        }
                    }
                }

                response.Data = result;
                response.RecordCount = pagination.records;
                response.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                // The rethrown message carries the serialized request, so the logged error shows
                // the input that caused it.
                response.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return response;
        }

        /// <summary>
        /// 订单详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResPlusOrderModel> GetStoreOrderEntry(ReqPlusOrderEntry data)
        {
            // Unlike the list method, this one also sets Costtime after the try block, on both the
            // success and the caught-exception paths. The early returns before that point leave it
            // unset.
            var response = new ResEntity<ResPlusOrderModel>().Create();
            //接口鉴权
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                response.Error(client);
                return response;
            }
            Stopwatch sw = CommonHelper.TimerStart();
            // Either OrderId or OrderNo must be present.
            if (data.OrderId.IsEmpty() && data.OrderNo.IsEmpty())
            {
                response.Code = EnumCode.ParameterError;
                response.Msg = "参数OrderId不能为空！";
                response.Data = null;
                return response;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                string customerId = data.CustomerId.IsEmpty() ? client.CustomerId : data.CustomerId;
                if (customerId.IsEmpty())
                {
                    response.Code = EnumCode.ParameterError;
                    response.Msg = "账号无效！";
                    return response;
                }
                data.CustomerId = customerId;
                //获取用户基本信息
                var customerInfo = dataCenter.GetAccountInfo(data.CustomerId);
                if (customerInfo == null)
                {
                    response.Code = EnumCode.ParameterError;
                    response.Msg = "请先登录！";
                    response.Data = null;
                    return response;
                }
                var storeOrderTocIBLL = new StoreClientOrderTocBLL();
                var storeOrderEntryTocIBLL = new StoreClientOrderEntryTocBLL();
                // When only OrderNo was sent, it is copied into OrderId, so GetOrder receives the
                // order number in the id position.
                if (data.OrderId.IsEmpty())
                {
                    data.OrderId = data.OrderNo;
                }
                //获取订单号
                var _Order = storeOrderTocIBLL.GetOrder(data.OrderId, data.CustomerId, data.UniqueId);
                if (_Order == null)
                {
                    response.Code = EnumCode.ParameterError;
                    response.Msg = "没有找到您的定单！";
                    response.Data = null;
                    return response;
                }

                // A category-6 order that has no UniqueId takes the one from the request and is
                // saved at once, so later reads of that order carry the consultant.
                if (_Order.UniqueId.IsEmpty() && _Order.OrderCategory == 6 && data.UniqueId.IsNotEmpty())
                {
                    _Order.UniqueId = data.UniqueId;
                    storeOrderTocIBLL.SaveEntity(_Order.OrderId, _Order);
                }


                List<string> _OrderIds = new List<string>();
                _OrderIds.Add(_Order.OrderId);
                // The single order id is wrapped in a list so that the same ids-based entry query
                // as the list method can be used.
                var orderEntryList = storeOrderEntryTocIBLL.GetOrderEntitiesByQuery(new
                {
                    ids = _OrderIds.Splice(",")
                }.ToJson());
                var orderEntry = orderEntryList.Select(x => x.OrderEntryId);

                var AccountPLUSInfo = dataCenter.GetAccountPLUSInfoForUserId(data.CustomerId);
                // Without a PLUS certificate id, the converter receives a new empty certificate
                // category instead of a looked-up one.
                var certificateCategoryList = new CertificateCategoryEntity();
                if (AccountPLUSInfo != null && !AccountPLUSInfo.PlusCertificateId.IsEmpty())
                {
                    certificateCategoryList = dataCenter.GetCertificateCategoryList(AccountPLUSInfo.PlusCertificateId).FirstOrDefault();
                }
                var goodsIds = orderEntryList.Select(a => a.GoodsId).Distinct().ToList();
                var web = new ZJDataInfo(this.client);
                List<SearchProductMainModel> searchProductModels = null;
                int appid = StoreCommon.GetCurrAppId(this.client);
                if (appid == 2)
                {
                    searchProductModels = web.GetSearchProductMainModels(new ProductSearch() { ProductId = goodsIds });
                }

                var _clerkConsumer = new List<ResClerkConsumerModel>();
                // With no UniqueId on the order, the message and code are set and the converter
                // receives an empty consultant list.
                if (_Order.UniqueId.IsEmpty())
                {
                    response.Msg = "订单无顾问及顾客信息！";
                    response.Costtime = CommonHelper.TimerEnd(sw);
                    response.Code = EnumCode.Success;
                    response.Data = null;
                }
                else
                    _clerkConsumer = new ClientConsumerMainBLL().GetResClerkConsumerList(new
                    {
                        keyWords = data.CustomerId,
                        clerkIds = _Order.UniqueId
                    }.ToJson());

                var result = new ResPlusOrderModel();
                var webc = new ZJCommonInfo(this.client);
                // Base gold prices are passed to the converter here, which the list method does
                // not do.
                var blistPrices = webc.GetBaseGoldPrice().Data;
                var clientAddPriceModels = web.GetClientAddPriceModels(this.client);
                OrderDataConvert.GetResPlusOrderModel(_Order,
                        orderEntryList,
                        certificateCategoryList,
                        blistPrices,
                        _clerkConsumer,
                        ref result, clientAddPriceModels, this.client, searchProductModels);
                //计算商品毛利润
                result.TotalProfitPrice = Math.Round((_Order.TotalSellPrice.ToDouble() - _Order.TotalCostPrice.ToDouble()), 2, MidpointRounding.AwayFromZero);
                // TotalCouponPrice is nullable; a null value fails the comparison, so the
                // converter's value is left in place.
                if (_Order.TotalCouponPrice > 0)
                {
                    result.TotalCouponPrice = _Order.TotalCouponPrice.Value;
                }

                //开启微信支付时，未付款订单显示为待付款
                if (webc.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "WxPayMark" }).Data.ToBool() && result.OrderState == 1 && result.PaymentState != 3)
                {
                    result.OrderStateKey = "WaitPayment";
                    result.OrderStateName = " 待付款";
                }

                if (appid == 2)
                {
                    // Goods ids are taken from the converted result's entries here, while the list
                    // method takes them from the raw entry rows.
                    var goodss = result.OrderEntry.Select(n => n.GoodsId).ToList();
                    var flashSaleInfos = new ActivityInfo(this.client).GetFlashSaleInfo(goodss); //限时抢购属性处理
                    if (flashSaleInfos?.Count > 0)
                    {
                        foreach (var entry in result.OrderEntry)
                        {
                            if (flashSaleInfos.Any(n => n.ProductId == entry.GoodsId))
                            {
                                // Gold weight here is set to the number 0, whereas the list model
                                // receives the string "0".
                                entry.GoldWeight = 0;
                                entry.AddFee = 0;
                            }
                        }
                    }
                }

                response.Data = result;
                response.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                response.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            response.Costtime = CommonHelper.TimerEnd(sw);
            return response;
        }
    }
}
