/*
 * Both overloads fetch a signed product stock list from the remote data service for the current
 * client and enrich it into ResProductStockList rows. The flow builds and signs a
 * ReqWinProductStockList, looks up product details for the returned or cart product ids via
 * ProductListTmp, then loads the customer account, the base gold price, a role mark flag and the
 * limit-product configuration. These are passed to OwnDataConvertV2.ResProductStockList, and the
 * prices of any product with flash-sale data are then overridden. The second overload also hands
 * the looked-up product list back through a ref parameter and keeps blank barcodes in the request.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System.Diagnostics;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using ResWinCartList = zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinCartList;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// 产品库存列表（新）
        /// </summary>
        /// <param name="resWinCarts">从挚品请求返回的挚品代码，主要是购物车里的产品直接走原产库存。</param>
        public ResListEntity<List<ResProductStockList>> ProductStockList(ReqProductStockList data, RequestHead<ClientEntity> Client = null, List<ResWinCartList> resWinCarts = null)
        {
            // The result object is created up front so every branch, including the catch, returns
            // it with its own Code and Msg.
            var res = new ResListEntity<List<ResProductStockList>>().Create();
            // A supplied Client replaces the instance field client, which the rest of this call
            // (and later calls on this instance) reads. When Client is null, the client already
            // stored on the instance is used.
            if (Client != null)
            {
                this.client = Client;
            }
            try
            {
                var reqData = new ReqWinProductStockList();
                if (data.IsNotEmpty())
                {
                    // Mapper copies matching properties from the caller's request. Barcodes are
                    // then set again with blank entries removed, e.g. ["A", "", "B"] becomes ["A",
                    // "B"].
                    data.Mapper(ref reqData);
                    if (data.Barcodes.IsNotEmptyList())
                    {
                        reqData.Barcodes = data.Barcodes.Where(t => t.IsNotEmpty()).ToArray();
                    }
                }
                // The user's CustomerId and Token feed both the request fields and the signature
                // below.
                var userInfo = TjCommon.GetUser(client);
                reqData.UserId = userInfo.CustomerId;
                // Device, VerId, Time, UserId and OnlineMark all go into the signature, so
                // changing any of these constants changes Sign.
                reqData.Device = 34;
                reqData.OnlineMark = userInfo.Token;
                reqData.Time = TjCommon.Gettime();
                reqData.VerId = "1";
                // The sign must be computed after all five inputs are assigned; moving it earlier
                // would sign stale or default values.
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);
                var resData = dataClient.ProductStockList(reqData);
                if (resData.Code == Code.请求成功)
                {
                    // Work continues when the stock service returned rows, or when a cart list was
                    // passed at all (even an empty one). That second case still looks up products
                    // for the cart ids with no stock rows.
                    if (resData.Data.Length != 0 || resWinCarts != null)
                    {
                        // Stock product ids are de-duplicated, e.g. rows with ids 5, 5, 7 give [5,
                        // 7].
                        var winIds = resData?.Data?.Select(t => t.ProductId).ToList()?.Distinct().ToList();
                        var winCartIds = resWinCarts?.Select(t => t.GoodsId).ToList()?.Distinct().ToList();
                        // Cart goods ids take priority. Stock ids are used only when no cart list
                        // was passed, so with a cart the product lookup ignores the stock result's
                        // ids.
                        if (winCartIds == null)
                        {
                            winCartIds = winIds;
                        }
                        var ca_data = new ReqProductList()
                        {
                            ProductSearch = new ProductSearch()
                            {
                                ProductId = winCartIds,
                                Platform = 1
                            }
                        };
                        // Matching properties of the stock request are copied onto the
                        // product-list request after ProductSearch is set.
                        reqData.Mapper(ref ca_data);
                        var resCommon = ProductListTmp(ca_data, client);
                        // A failed product lookup returns at once with Data set to null, unlike
                        // the stock-failure branch, which returns an empty list.
                        if (resCommon.Code != Code.请求成功)
                        {
                            res.Data = null;
                            res.Code = resCommon.Code;
                            res.Msg = resCommon.Msg;
                            return res;
                        }
                        var prLists = resCommon.Data;
                        // The account lookup is required. When it finds nothing, the request JSON
                        // is logged under a name built from the current method, and Error is
                        // returned without conversion.
                        var user = dataService.GetAccountInfo(userInfo.CustomerId, null);
                        if (user == null)
                        {
                            user = new ClientCustomerMainEntity();
                            user.PlusMark = 0;
                            LogCommon.GetRequestJson(2, OperationType.CreateAction, $"ClientCustomerMainEntity_{new StackTrace().GetFrame(0).GetMethod().Name}", data.ToJson(), "");
                            res.Code = EnumCode.Error;
                            res.Msg = "用户数据获取失败，请确认无误";
                            return res;
                        }
                        // PlusMark is forced to 2 on the loaded account for this conversion,
                        // whatever value was stored.
                        user.PlusMark = 2;
                        var comMd = new ZJCommonInfo(client);
                        // The gold price Data is passed on without checking the response code.
                        var goldPriceRes = comMd.GetBaseGoldPrice();
                        var goldPrice = goldPriceRes.Data;
                        var expendModel = new SearchExpendModel();
                        // The role mark is read for the Four9ToThree9Mark channel, and its Data is
                        // turned into a bool flag on the search model given to the converter.
                        var goldPrice_res = comMd.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = ActivityConfigEnum.Four9ToThree9Mark.ToString() });
                        expendModel.Four9ToThree9Mark = goldPrice_res.Data.ToBool();
                        var der = new ActivityInfo(client);
                        var limitProductM = der.GetSpecialMainAndConfig();
                        // Only the second item of the tuple, the limit product set, is used here.
                        var limitProducts = limitProductM.Item2;
                        // The converter joins the stock rows with the product details, gold price,
                        // account, cart entries, flag and limit products. Its output drives the
                        // flash-sale step and is the returned data.
                        var resData1 = OwnDataConvertV2.ResProductStockList(resData.Data.ToList(), prLists, goldPrice, null, user, resWinCarts, expendModel, limitProducts);
                        #region 仅限新人专享
                        // Flash-sale data is requested for every converted product id. Matching
                        // rows have their prices replaced in place.
                        List<FlashSaleInfo> flashSales = der.GetFlashSaleInfo(resData1.Select(n => n.ProductId));
                        if (flashSales?.Count > 0)
                        {
                            foreach (var item in resData1)
                            {
                                if (flashSales.Any(n => n.ProductId == item.ProductId))
                                {
                                    // When several flash-sale entries share a product id, the
                                    // first one wins.
                                    var flashSaleProduct = flashSales.Where(n => n.ProductId == item.ProductId).FirstOrDefault();
                                    // The pre-sale SellPrice is kept as OriginalPrice before being
                                    // replaced. For example, SellPrice 120 with PriceValue 99
                                    // gives OriginalPrice 120 and SellPrice 99.
                                    item.OriginalPrice = item.SellPrice;
                                    item.MarketPrice = flashSaleProduct.MarketPrice;
                                    item.SellPrice = Convert.ToDouble(flashSaleProduct.PriceValue);
                                }

                            }
                        }
                        #endregion
                        res.Data = resData1;
                        // RecordCount comes from the stock service, not from the length of the
                        // converted list.
                        res.RecordCount = resData.RecordCount;
                    }
                    else
                    {
                        // No stock rows and no cart list produce an empty list carrying the stock
                        // service's own success code and message.
                        res.Data = new List<ResProductStockList>();
                        res.Code = resData.Code;
                        res.Msg = resData.Msg;
                    }
                }
                else
                {
                    // A non-success stock response is passed through as an empty list with that
                    // response's code and message.
                    res.Data = new List<ResProductStockList>();
                    res.Code = resData.Code;
                    res.Msg = resData.Msg;
                }
            }
            catch (Exception ex)
            {
                // The exception message is combined with the request JSON and reported under this
                // method's name.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;

        }
        /// <summary>
        /// 产品库存列表（新）
        /// </summary>
        /// <param name="resProductLists">直接返回的has ro_data</param>
        /// <param name="resWinCarts">从挚品请求返回的挚品代码，主要是购物车里的产品直接走原产库存。</param>
        public ResListEntity<List<ResProductStockList>> ProductStockList(ReqProductStockList data, ref List<ResProductList> resProductLists, RequestHead<ClientEntity> Client = null, List<ResWinCartList> resWinCarts = null)
        {
            // In this overload, the product details looked up for the stock rows are written back
            // to the caller through resProductLists, so the caller can reuse them.
            var res = new ResListEntity<List<ResProductStockList>>().Create();
            if (Client != null)
            {
                this.client = Client;
            }
            try
            {
                var reqData = new ReqWinProductStockList();
                if (data.IsNotEmpty())
                {
                    data.Mapper(ref reqData);
                    if (data.Barcodes.IsNotEmptyList())
                    {
                        // Unlike the other overload, barcodes are copied as given, with blank
                        // entries kept.
                        reqData.Barcodes = data.Barcodes.ToArray();
                    }
                }
                var userInfo = TjCommon.GetUser(client);
                reqData.UserId = userInfo.CustomerId;
                reqData.Device = 34;
                reqData.OnlineMark = userInfo.Token;
                reqData.Time = TjCommon.Gettime();
                reqData.VerId = "1";
                // The signature uses the same five fields, assigned just before, as in the other
                // overload.
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);
                var resData = dataClient.ProductStockList(reqData);
                if (resData.Code == Code.请求成功)
                {
                    // The same rule applies as above: continue when there are stock rows or when
                    // any cart list was passed.
                    if (resData.Data.Length != 0 || resWinCarts != null)
                    {
                        var winIds = resData?.Data?.Select(t => t.ProductId).ToList()?.Distinct().ToList();
                        // Cart goods ids again override the de-duplicated stock ids when a cart
                        // list is present.
                        var winCartIds = resWinCarts?.Select(t => t.GoodsId).ToList()?.Distinct().ToList();
                        if (winCartIds == null)
                        {
                            winCartIds = winIds;
                        }
                        var ca_data = new ReqProductList()
                        {
                            ProductSearch = new ProductSearch()
                            {
                                ProductId = winCartIds,
                                Platform = 1
                            }
                        };
                        reqData.Mapper(ref ca_data);
                        // The product lookup shares the instance client set at the top of the
                        // method.
                        var resCommon = ProductListTmp(ca_data, client);
                        if (resCommon.Code != Code.请求成功)
                        {
                            res.Data = null;
                            res.Code = resCommon.Code;
                            res.Msg = resCommon.Msg;
                            return res;
                        }
                        // The ref list is assigned only after a successful lookup. On earlier
                        // returns or exceptions, the caller's list stays as it was.
                        resProductLists = resCommon.Data;
                        var user = dataService.GetAccountInfo(userInfo.CustomerId, null);
                        if (user == null)
                        {
                            user = new ClientCustomerMainEntity();
                            user.PlusMark = 0;
                            LogCommon.GetRequestJson(2, OperationType.CreateAction, $"ClientCustomerMainEntity_{new StackTrace().GetFrame(0).GetMethod().Name}", data.ToJson(), "");
                            res.Code = EnumCode.Error;
                            res.Msg = "用户数据获取失败，请确认无误";
                            return res;
                        }
                        // As in the other overload, PlusMark 2 is applied to the loaded account
                        // before conversion.
                        user.PlusMark = 2;
                        var comMd = new ZJCommonInfo(client);
                        var goldPriceRes = comMd.GetBaseGoldPrice();
                        var goldPrice = goldPriceRes.Data;
                        var expendModel = new SearchExpendModel();
                        var goldPrice_res = comMd.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = ActivityConfigEnum.Four9ToThree9Mark.ToString() });
                        expendModel.Four9ToThree9Mark = goldPrice_res.Data.ToBool();
                        var der = new ActivityInfo(client);
                        var limitProductM = der.GetSpecialMainAndConfig();
                        var limitProducts = limitProductM.Item2;
                        // The converter reads the same list just handed back through the ref
                        // parameter.
                        var resData1 = OwnDataConvertV2.ResProductStockList(resData.Data.ToList(), resProductLists, goldPrice, null, user, resWinCarts, expendModel, limitProducts);
                        #region 仅限新人专享
                        // Flash-sale prices overwrite SellPrice and MarketPrice on the converted
                        // rows only. The product list returned by reference is not changed.
                        List<FlashSaleInfo> flashSales = der.GetFlashSaleInfo(resData1.Select(n => n.ProductId));
                        if (flashSales?.Count > 0)
                        {
                            foreach (var item in resData1)
                            {
                                if (flashSales.Any(n => n.ProductId == item.ProductId))
                                {
                                    var flashSaleProduct = flashSales.Where(n => n.ProductId == item.ProductId).FirstOrDefault();
                                    item.OriginalPrice = item.SellPrice;
                                    item.MarketPrice = flashSaleProduct.MarketPrice;
                                    item.SellPrice = Convert.ToDouble(flashSaleProduct.PriceValue);
                                }

                            }
                        }
                        #endregion
                        res.Data = resData1;
                        // The total count again comes from the stock service response.
                        res.RecordCount = resData.RecordCount;
                    }
                    else
                    {
                        res.Data = new List<ResProductStockList>();
                        res.Code = resData.Code;
                        res.Msg = resData.Msg;

                    }
                }
                else
                {
                    // A stock-service failure yields an empty list, while resProductLists keeps
                    // the caller's original value.
                    res.Data = new List<ResProductStockList>();
                    res.Code = resData.Code;
                    res.Msg = resData.Msg;
                }
            }
            catch (Exception ex)
            {
                // Errors are reported with the request JSON, the same way as in the other
                // overload.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;

        }
    }
}
