/*
 * Finds inlay products two ways: by stock lookup and by a picture search. The stock lookup sends a
 * signed request to the remote data service and gets product details, either passed in by the
 * caller or fetched through InlayProductListTmp. It converts the rows and then swaps in flash-sale
 * prices. The picture search reads a result cached in redis, or posts a signed request to the
 * picture service and caches its answer for five minutes. It then loads the matching products
 * through ProductList, adds their scores, sorts and pages in memory. Both methods read the shared
 * client field, which InlayProductStockList may replace.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using Pagination = TALBEREN.Application.ToolEntity.Common.Pagination;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Policy;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using ResWinCartList = zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinCartList;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2
    {
        // 银饰库存
        public ResEntity<List<ResInlayProductStock>> InlayProductStockList(ReqProductStockList data, RequestHead<ClientEntity> Client = null, List<ResWinCartList> resWinCarts = null, List<ResInlayProductList> resInlayProducts = null)
        {
            ResEntity<List<ResInlayProductStock>> res = new ResEntity<List<ResInlayProductStock>>();

            // Overwriting the shared client field makes this caller's identity the one used by
            // GetUser, InlayProductListTmp, ZJCommonInfo and ActivityInfo below, and by later
            // calls on this instance.
            if (Client != null)
            {
                client = Client;
            }
            try
            {

                // The request is rejected only when ProductId is empty and Barcodes has no items;
                // either one alone is enough to continue.
                if (data.ProductId.IsEmpty() && !data.Barcodes.IsNotEmptyList())
                {
                    res.Code = EnumCode.错误;
                    res.Msg = "商品编号不能为空！";

                    return res;
                }
                ReqWinProductStockList reqWinProductStockList = new ReqWinProductStockList();
                if (data.IsNotEmpty())
                {
                    // Matching fields are copied from the caller's request first, so the user,
                    // device, time and sign values set below overwrite any copied ones.
                    CommonMethod.Mapper(data, ref reqWinProductStockList);
                }
                var userInfo = TjCommon.GetUser(client);
                reqWinProductStockList.UserId = userInfo.CustomerId;
                reqWinProductStockList.Device = 34;
                reqWinProductStockList.OnlineMark = userInfo.Token;
                reqWinProductStockList.Time = TjCommon.Gettime();
                reqWinProductStockList.VerId = "1";
                // The sign is built from Time, Device, UserId, VerId and OnlineMark, so it must be
                // computed after all five are set; changing any of them afterwards leaves a sign
                // that no longer matches.
                reqWinProductStockList.Sign = ValidateHelper.GetOutSign(reqWinProductStockList.Time, reqWinProductStockList.Device, reqWinProductStockList.UserId, reqWinProductStockList.VerId, reqWinProductStockList.OnlineMark);

                var product_result = dataClient.GetInlayProductStockList(reqWinProductStockList);

                // Work goes on when the service succeeded and either returned rows or a cart list
                // was passed in, so a cart list with zero stock rows still reaches the conversion.
                if (product_result.Code == zbs_Client_References.ICyteVexDataApiServiceReference.Code.成功 && (product_result.Data.Length > 0 || resWinCarts != null))
                {

                    // Product details are fetched only when the caller did not supply them; a
                    // supplied list is used as given.
                    if (!resInlayProducts.IsNotEmptyList())
                    {
                        var productIds = product_result?.Data?.Select(t => t.ProductId).Distinct().ToList();
                        // A cart list takes precedence: its GoodsId values drive the product query
                        // instead of the stock ProductIds, e.g. carts holding goods A and B query
                        // A and B even if stock returned C.
                        var ids = resWinCarts?.Select(t => t.GoodsId).ToList() ?? productIds;

                        ReqInlayProductList reqInlayProduct = new ReqInlayProductList()
                        {
                            ProductSearch = new InlayProductSearch()
                            {
                                ProductId = ids,
                                Platform = 1,
                                MainStoneMark = 1,
                            },


                        };
                        CommonMethod.Mapper(reqWinProductStockList, ref reqInlayProduct);

                        var reInlayProduct_result = InlayProductListTmp(reqInlayProduct,client);

                        // An empty product list counts as failure, and its code and message are
                        // returned with no data.
                        if (reInlayProduct_result.Code != EnumCode.成功 || !reInlayProduct_result.Data.IsNotEmptyList())
                        {
                            res.Code = reInlayProduct_result.Code;
                            res.Msg = reInlayProduct_result.Msg;

                            return res;
                        }
                        resInlayProducts = reInlayProduct_result?.Data;
                    }

                    ZJCommonInfo zjCommon = new ZJCommonInfo(client);
                    var ex = new SearchExpendModel();
                    ex.Four9ToThree9Mark = zjCommon.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                    ex.CustomerId = client.Data.CustomerId;
                    // The conversion merges stock rows, product details, cart items and the expand
                    // model, which carries the customer id and the role mark read above.
                    List<ResInlayProductStock> resInlayProductStocks = OwnDataConvertV2.ResInlayProductStockList(product_result.Data.ToList(), resInlayProducts, null, resWinCarts, ex);


                    var productInfos = new ActivityInfo(client)
                               .GetFlashSaleInfo(resInlayProductStocks.Select(n => n.ProductId));

                    if (productInfos?.Count > 0)
                    {
                        foreach (var item in resInlayProductStocks)
                        {
                            if (productInfos.Any(n => n.ProductId == item.ProductId))
                            {
                                var productInfo = productInfos.Where(n => n.ProductId == item.ProductId).FirstOrDefault();
                                // OriginalPrice keeps the price before the flash sale, e.g. a sell
                                // price of 200 with a flash PriceValue of 150 gives OriginalPrice
                                // 200 and SellPrice 150.
                                item.OriginalPrice = item.SellPrice;
                                item.MarketPrice = productInfo.MarketPrice;
                                item.SellPrice = Convert.ToDouble(productInfo.PriceValue);
                            }
                        }
                    }

                    res.Data = resInlayProductStocks;
                    // The count comes from the stock service, not from the length of the converted
                    // list.
                    res.RecordCount = product_result.RecordCount;

                }
                else
                {
                    // The remote code is cast straight to EnumCode, so its numeric value is what
                    // carries over.
                    res.Code = (EnumCode)product_result.Code;
                    res.Msg = product_result.Msg;
                }
            }
            catch (Exception ex)
            {
                // The original message is wrapped together with the request JSON so the failing
                // input is logged.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }

        // 图搜款
        public ResEntity<ResSearchProductByPic> SearchProductByPic(ReqSearchProductByPic data)
        {
            ResEntity<ResSearchProductByPic> res = new ResEntity<ResSearchProductByPic>().Create();
            //分页参数
            Pagination pagination = new Pagination()
            {
                Page = data.Pagination == null || data.Pagination.Page == 0 ? 1 : data.Pagination.Page,
                Rows = data.Pagination == null || data.Pagination.Rows == 0 ? 10 : data.Pagination.Rows,
                Sidx = data.Pagination?.Sidx ?? "Score",
                Sord = data.Pagination?.Sord ?? "desc"
            };

            // Num defaults to 100 and sets how many products are fetched before the in-memory
            // paging.
            data.Num = data.Num.IsEmpty() ? 100 : data.Num;
            // 1、调取图搜库
            string key = $"ToolWcfService_ZJDataInfoV2_SearchProductByPic:{Md5Helper.Encrypt(data.ImageUrl + data.Region, 16)}";
            var model = redisCache.GetCache<SearchProductByPicModel>(key);

            if (model == null)
            {
                Guid guid = Guid.NewGuid();
                var nonce = guid.ToString().Replace("-", string.Empty);
                TimeSpan TS = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // The timestamp is in milliseconds and goes into both the header and the
                // signature.
                long timestamp = (long)TS.TotalMilliseconds;

                string bodyStr = data.ToJson().StringToUnicode();
                // The signature is an MD5 hash over the nonce, the timestamp and the
                // Unicode-escaped JSON body. The service receives all three values as headers so
                // it can recompute the hash.
                var str = Md5Helper.Hash(nonce + timestamp + bodyStr);

                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Nonce", nonce);
                headers.Add("Timestamp", timestamp.ToString());
                headers.Add("SignKey", str);

                var ret = HttpServiceInfo.PostAsAsync<dynamic>($"{ (Config.GetValue("PicServiceUrl").IsNotEmpty() ? Config.GetValue("PicServiceUrl") : "https://service-message-api.example")}/api/Search/SearchImageByPic", data, headers).GetAwaiter().GetResult();
                // A null result also takes this branch, because a null Code is not equal to 0; the
                // caller then gets empty data and a message.
                if (ret?.Code != 0)
                {
                    return new ResEntity<ResSearchProductByPic>() { Data = new ResSearchProductByPic(), Msg = "查无数据" };
                }
                model = ret.Data.ToObject<SearchProductByPicModel>();

                // Only non-empty results are cached, for five minutes.
                if (!model.IsEmpty())
                {
                    redisCache.WriteCache<SearchProductByPicModel>(model, key, DateTime.Now.AddMinutes(5));
                }
            }

            var ids = model?.Auctions.Select(n => n.ProductId).ToList();

            res.Data.PicInfo = model?.PicInfo;


            // 2、调取文化商品
            var reqProduct = new ReqProductList()
            {
                Pagination = new Pagination()
                {
                    Page = 1,
                    Rows = data.Num.Value,
                    Sidx = data.Pagination == null ? "CreateDate" : data.Pagination?.Sidx == "Score" ? "CreateDate" : data.Pagination?.Sidx,
                    Sord = data.Pagination?.Sord ?? "desc"
                },
                ProductSearch = new ProductSearch()
                {
                    ProductId = ids
                },
                MainStoneMark = 2,
                CustomerId = client.Data.CustomerId
            };

            var products = ProductList(reqProduct);

            foreach (var item in products.Data)
            {
                // Each product takes the score of the search hit with the same ProductId, or null
                // when there is none.
                item.Score = model?.Auctions.Where(n => n.ProductId == item.ProductId).Select(n => n.Score).FirstOrDefault();
            }

            if (pagination.Sidx == "Score")
            {
                products.Data = products.Data.OrderByDescending(n => decimal.Parse(n.Score)).ToList();
            }

            // Paging runs over the fetched set, e.g. Page 2 with Rows 10 skips 10 and takes the
            // next 10 from at most Num products.
            products.Data = products.Data.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows).ToList();

            res.Data.productList = products.Data;
            return res;
        }
    }
}
