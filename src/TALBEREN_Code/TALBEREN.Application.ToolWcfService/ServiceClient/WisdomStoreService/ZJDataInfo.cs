/*
 * Builds a priced stock list for the current customer. Request fields are copied onto a remote
 * stock query, stamped with the user's id, token, time and signature, and sent through the data
 * client. Product details are then fetched for either the returned product ids or the cart's goods
 * ids. Account data, gold prices, custom markups (read from the Redis cache or recomputed and
 * cached), a role flag and special-activity config feed the conversion, after which flash-sale
 * prices override sell prices.
 */
using Dapper;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using System.Diagnostics;
using ResWinCartList = zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinCartList;
namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 商品库存
        /// </summary>
        public ResListEntity<List<ResProductStockList>> ProductStockList(ReqProductStockList data, RequestHead<ClientEntity> Client = null, List<ResWinCartList> resWinCarts = null)
        {
            // resEntity is returned on every path; the catch below writes the error into it rather
            // than rethrowing.
            var resEntity = new ResListEntity<List<ResProductStockList>>().Create();
            if (Client != null)
            {
                // Replaces the shared client field, so GetUser, ProductListTmp and the
                // ZJCommonInfo and ActivityInfo helpers below all act for this caller.
                client = Client;
            }
            try
            {
                var reqWinProductStockList = new ReqWinProductStockList();
                if (data.IsNotEmpty())
                {
                    // Mapper copies the matching fields; Barcodes is set on its own because the
                    // request takes an array, not a list.
                    CommonMethod.Mapper(data, ref reqWinProductStockList);
                    if (data.Barcodes.IsNotEmptyList())
                    {
                        reqWinProductStockList.Barcodes = data.Barcodes.ToArray();
                    }
                }

                // The user supplies both the customer id and the online token that go into the
                // signature.
                var user = TjCommon.GetUser(client);
                reqWinProductStockList.UserId = user.CustomerId;
                reqWinProductStockList.Device = 34;
                reqWinProductStockList.OnlineMark = user.Token;
                reqWinProductStockList.Time = Common.TjCommon.Gettime("0", 6);
                reqWinProductStockList.VerId = "1";
                // The signature is computed from the five values set just above, so they must be
                // final before this call; changing any of them afterwards sends a signature that
                // no longer matches them.
                reqWinProductStockList.Sign = Common.ValidateHelper.GetOutSign(
                    reqWinProductStockList.Time, reqWinProductStockList.Device, reqWinProductStockList.UserId,
                    reqWinProductStockList.VerId, reqWinProductStockList.OnlineMark);

                var resData = dataClient.ProductStockList(reqWinProductStockList);

                if (resData.Code == zbs_Client_References.ICyteVexDataApiServiceReference.Code.成功)
                {
                    // Pricing goes ahead when stock rows came back or a cart list was given;
                    // otherwise control falls through to an empty list carrying the remote code
                    // and message.
                    if (resData.Data.Length != 0 || resWinCarts != null)
                    {
                        var productIds = resData?.Data?.Select(t => t.ProductId).Distinct().ToList();
                        var productIdstmps = resWinCarts?.Select(t => t.GoodsId).Distinct().ToList();
                        // When a cart list is given, its goods ids replace the stock ids; for
                        // example stock ids {5,7} with cart goods {7,9} query details for {7,9}.
                        if (productIdstmps == null)
                        {
                            productIdstmps = productIds;
                        }

                        productIds = productIdstmps;
                        var reqWinProductStockListsTmp = new ReqProductList
                            { ProductSearch = new ProductSearch() { ProductId = productIds, Platform = 1 } };
                        CommonMethod.Mapper(reqWinProductStockList, ref reqWinProductStockListsTmp);
                        var resData2 = ProductListTmp(reqWinProductStockListsTmp,client);
                        // A failing detail lookup ends the call with null data and that lookup's
                        // own code and message.
                        if (resData2.Code != EnumCode.Success)
                        {
                            resEntity.Data = null;
                            resEntity.Code = resData2.Code;
                            resEntity.Msg = resData2.Msg;
                            return resEntity;
                        }
                        //客户信息
                        var clientCustomerMainEntity = dataService.GetAccountInfo(user.CustomerId);
                        // A missing account is logged with the request JSON and ends the call with
                        // an error code before any pricing.
                        if (clientCustomerMainEntity == null)
                        {
                            clientCustomerMainEntity = new ClientCustomerMainEntity() { PlusMark = 0 };
                            Common.LogCommon.GetRequestJson(2, OperationType.Exception, "ClientCustomerMainEntity_" + new StackTrace().GetFrame(0)?.GetMethod()?.Name, data.ToJson());
                            resEntity.Code = EnumCode.Error;
                            resEntity.Msg = "用户数据获取失败，请确认无误";
                            return resEntity;
                        }

                        clientCustomerMainEntity.PlusMark = 2;
                        var commonInfo = new ZJCommonInfo(client);
                        //黄金价格
                        var baseGoldPrices = commonInfo.GetBaseGoldPrice().Data;
                        //获取自定义加价
                        var clientAddPrices = new List<ClientAddPriceModel>();
                        // The key is per customer code, so cached markups are reused across this
                        // customer's requests until DataExpireTime minutes have passed.
                        var cacheKeyCustomerPrice = "ToolWcfService_ZJDataInfo_AddPriceModel_" + user.CustomerEnCode;
                        bool redisSwitch = true;
                        if (redisSwitch)
                        {
                            clientAddPrices = redisCache.Read<List<ClientAddPriceModel>>(cacheKeyCustomerPrice);
                        }
                        // On a cache miss the markups are recomputed from the gold prices and
                        // written back only when non-empty, so an empty result is recomputed on
                        // the next request.
                        if (clientAddPrices.IsNullOrEmpty())
                        {
                            clientAddPrices = GetCustomerPriceRate(null, baseGoldPrices, client)?
                                .Data?.ClientAddPriceList;
                            if (redisSwitch && clientAddPrices.IsNotEmptyList())
                            {
                                redisCache.WriteCache(clientAddPrices, cacheKeyCustomerPrice, DateTime.Now.AddMinutes(DataExpireTime));
                            }
                        }
                        var searchExpendModel = new SearchExpendModel();
                        // The role mark is looked up by channel id and turned into a bool for the
                        // conversion step.
                        searchExpendModel.Four9ToThree9Mark = commonInfo.GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();

                        var activityInfo = new ActivityInfo(client);
                        // Only the second item of the returned tuple is used.
                        var ls = activityInfo.GetSpecialMainAndConfig(true).Item2;
                        var resProductStockLists = OwnDataConvert.ResProductStockList(resData.Data.ToList(), resData2.Data,
                            baseGoldPrices, clientAddPrices, clientCustomerMainEntity, resWinCarts, searchExpendModel, ls);

                        var productIdstttt = resProductStockLists.Select(n => n.ProductId);
                        var falshSaleInfos = activityInfo.GetFlashSaleInfo(productIdstttt);
                        if (falshSaleInfos?.Count > 0)
                        {
                            // For each product with a flash sale, the current sell price is kept
                            // as OriginalPrice, then the first matching sale's market price and
                            // price value replace the prices.
                            foreach (var item in resProductStockLists)
                            {
                                if (falshSaleInfos.Any(n => n.ProductId == item.ProductId))
                                {
                                    FlashSaleInfo falshSaleData = falshSaleInfos.Where(n => n.ProductId == item.ProductId).FirstOrDefault();
                                    item.OriginalPrice = item.SellPrice;
                                    item.MarketPrice = falshSaleData.MarketPrice;
                                    item.SellPrice = Convert.ToDouble(falshSaleData.PriceValue);
                                }
                            }
                        }
                        resEntity.Data = resProductStockLists;
                        // RecordCount comes from the stock query, not from the length of the
                        // converted list.
                        resEntity.RecordCount = resData.RecordCount;
                        return resEntity;
                    }
                }

                resEntity.Data = new List<ResProductStockList>();
                resEntity.Code = resData.Code;
                resEntity.Msg = resData.Msg;
            }
            catch (Exception ex)
            {
                // The request JSON is appended to the message, and the error is tagged with this
                // method's name.
                resEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return resEntity;
        }
    }
}
