/*
 * Two product lookups on this part of ZJDataInfo. InlayProductStockList validates a stock request,
 * signs it with the current user's id and token, and calls the remote stock list. It then loads
 * inlay product details if the caller gave none, gets gold prices and the customer's price-rate
 * plans, converts the rows through OwnDataConvert and applies flash-sale prices.
 * SearchProductByPic posts an image query to a signed picture-search service and caches the
 * response for five minutes. It then loads the matched products through ProductList, copies the
 * match scores onto them and pages them in memory.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using zbs_Client_References.IZhaoJinDataApiServiceReference;
using Pagination = TALBEREN.Application.ToolEntity.Common.Pagination;
using ResWinCartList = zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinCartList;
using ReqWinProductStockList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductStockList;

namespace TALBEREN.Application.ToolWcfService

{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 库存查询
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<List<ResInlayProductStock>> InlayProductStockList(ReqProductStockList data, RequestHead<ClientEntity> Client = null, List<ResWinCartList> resWinCarts = null
            , List<ResInlayProductList> resInlayProducts = null)
        {
            var resResult = new ResEntity<List<ResInlayProductStock>>();
            // A passed Client replaces the instance field client for the rest of this call and for
            // later calls on this instance; GetUser, InlayProductListTmp, ZJCommonInfo and
            // ActivityInfo all read that field.
            if (Client != null)
                client = Client;
            try
            {
                // Either ProductId or a non-empty Barcodes list is needed; with both missing it
                // returns ParamErr before any remote call.
                if (Extensions.IsEmpty(data.ProductId) && Extensions.IsNotEmptyList<string>(data.Barcodes) == false)
                {
                    resResult.Code = EnumCode.ParamErr;
                    resResult.Msg = "商品编号不能为空！";
                    return resResult;
                }
                ReqWinProductStockList reqInlayProductInfo = new ReqWinProductStockList();
                // Copies matching fields from the request; the user, device, time and sign fields
                // set below overwrite whatever was mapped.
                if (data.IsNotEmpty())
                    CommonMethod.Mapper<ReqWinProductStockList, ReqProductStockList>(data, ref reqInlayProductInfo);
                //当前登录用户
                var user = TjCommon.GetUser(client);
                reqInlayProductInfo.UserId = user.CustomerId;
                reqInlayProductInfo.Device = 34;
                reqInlayProductInfo.OnlineMark = user.Token;
                reqInlayProductInfo.Time = TjCommon.Gettime("0", 6);
                reqInlayProductInfo.VerId = "1";
                // The sign is built from Time, Device, UserId, VerId and OnlineMark, so all five
                // must be final before this line.
                reqInlayProductInfo.Sign = ValidateHelper.GetOutSign(reqInlayProductInfo.Time, reqInlayProductInfo.Device, reqInlayProductInfo.UserId, reqInlayProductInfo.VerId, reqInlayProductInfo.OnlineMark);
                var resultData = dataClient.GetInlayProductStockList(reqInlayProductInfo);
                if (resultData.Code == zbs_Client_References.IZhaoJinDataApiServiceReference.Code.SUCCESS)
                {
                    // Goes on when stock rows came back, or when cart lines were supplied even
                    // with zero stock rows.
                    if (resultData.Data.Length != 0 || resWinCarts != null)
                    {
                        #region 镶嵌商品详情
                        // Product details are fetched only when the caller did not already supply
                        // them.
                        if (Extensions.IsNotEmptyList<ResInlayProductList>(resInlayProducts) == false)
                        {
                            var productIds = resultData?.Data?.Select(t => t.ProductId).Distinct().ToList();
                            // Cart GoodsIds, when given, replace the stock ids and are not
                            // deduplicated; otherwise stock rows A, A, B give ids [A, B].
                            productIds = resWinCarts?.Select(t => t.GoodsId).ToList() ?? productIds;
                            var reqInlayProduct = new ReqInlayProductList
                            {
                                ProductSearch = new InlayProductSearch { ProductId = productIds, Platform=1,MainStoneMark=1 }
                            };
                            // Maps the stock request's fields onto the detail request after its
                            // ProductSearch has been built.
                            CommonMethod.Mapper<ReqInlayProductList, ReqWinProductStockList>(reqInlayProductInfo, ref reqInlayProduct);
                            var resResultData = InlayProductListTmp(reqInlayProduct, client);
                            // A failed or empty detail lookup ends the call with that lookup's
                            // code and message and no data.
                            if (resResultData.Code != EnumCode.SUCCESS || Extensions.IsNotEmptyList<ResInlayProductList>(resResultData.Data) == false)
                            {
                                resResult.Code = resResultData.Code;
                                resResult.Msg = resResultData.Msg;
                                return resResult;
                            }
                            resInlayProducts = resResultData?.Data;
                        }

                        #endregion
                        var commonInfo = new ZJCommonInfo(client);
                        var goldPriceList = commonInfo.GetBaseGoldPrice().Data;
                        #region 客户的加价方案类别
                        var resClientAddPrice = new List<ClientAddPriceModel>();
                        var clientAddPriceRedis = "ToolWcfService_ZJDataInfo_AddPriceModel_" + user.CustomerEnCode;
                        int efficiency = 1;
                        // Rate plans are derived from the gold price list and, when non-empty,
                        // written to the cache under the customer's code for DataExpireTime
                        // minutes.
                        resClientAddPrice = GetCustomerPriceRate(null, goldPriceList, client).Data?.ClientAddPriceList;
                        if (efficiency != 0 && Extensions.IsNotEmptyList<ClientAddPriceModel>(resClientAddPrice))
                            redisCache.WriteCache(resClientAddPrice, clientAddPriceRedis, DateTime.Now.AddMinutes(DataExpireTime));
                        #endregion
                        SearchExpendModel searchExpendModel = new SearchExpendModel();
                        // The role flag for channel "Four9ToThree9Mark" is read as a bool and
                        // passed to the conversion together with the customer id.
                        searchExpendModel.Four9ToThree9Mark = commonInfo.GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                        searchExpendModel.CustomerId = client.Data.CustomerId;
                        var result = OwnDataConvert.ResInlayProductStockList(resultData.Data.ToList(), resInlayProducts, resClientAddPrice, resWinCarts, searchExpendModel);
                        #region 获取可使用活动
                        // Flash-sale data is looked up for the product ids of the converted rows.
                        var flashSaleInfo = new ActivityInfo(client).GetFlashSaleInfo(result.Select(n=>n.ProductId).ToList());

                        if (flashSaleInfo?.Count > 0)
                        {
                            foreach (var item in result)
                            {
                                if (flashSaleInfo.Any(n => n.ProductId == item.ProductId))
                                {
                                    var saleInfo = flashSaleInfo.Where(n => n.ProductId == item.ProductId).FirstOrDefault();
                                    // The price before the sale is kept in OriginalPrice before
                                    // SellPrice is overwritten; when several sales match, the
                                    // first one wins.
                                    item.OriginalPrice = item.SellPrice;
                                    item.MarketPrice = saleInfo.MarketPrice;
                                    item.SellPrice = Convert.ToDouble(saleInfo.PriceValue);
                                }
                            }
                        }

                        #endregion
                        resResult.Data = result;
                        // RecordCount comes from the remote stock response, not from the number of
                        // converted rows.
                        resResult.RecordCount = resultData.RecordCount;
                    }
                    else
                    {
                        resResult.Code = resultData.Code;
                        resResult.Msg = resultData.Msg;
                    }
                }
                else
                {
                    resResult.Code = resultData.Code;
                    resResult.Msg = resultData.Msg;
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes an error result whose message has the request JSON
                // appended, tagged with this method's name.
                resResult.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodInfo.GetCurrentMethod().Name);
            }
            return resResult;
        }

        /// <summary>
        /// 通过图片查询相似商品
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResSearchProductByPic> SearchProductByPic(ReqSearchProductByPic data)
        {
            var resResult = new ResEntity<ResSearchProductByPic>().Create();
            // Page defaults to 1 and Rows to 10 when missing or 0; Sidx defaults to "Score" and
            // Sord to "desc". This paging is applied in memory at the end.
            Pagination pagination = new Pagination
            {
                Page = data.Pagination == null || data.Pagination.Page == 0 ? 1 : data.Pagination.Page,
                Rows = data.Pagination == null || data.Pagination.Rows == 0 ? 10 : data.Pagination.Rows,
                Sidx = data.Pagination?.Sidx ?? "Score",
                Sord = data.Pagination?.Sord ?? "desc"
            };
            // Num defaults to 100 and sets how many matched products are fetched before paging.
            data.Num = data.Num.IsEmpty() ? 100 : data.Num;
            // The cache key is a 16-character MD5 of ImageUrl plus Region, so the same image and
            // region reuse one search result for five minutes.
            var redis = "ToolWcfService_ZJDataInfo_SearchProductByPic:" + Md5Helper.Encrypt(data.ImageUrl + data.Region, 16);
            var resData = redisCache.GetCache<SearchProductByPicModel>(redis);
            if (resData == null)
            {
                #region 接口服务地址配置

                Guid guid = Guid.NewGuid();
                string nonce = guid.ToString().Replace("-", string.Empty);
                // Timestamp is the number of milliseconds since the 1970 epoch; it is sent in the
                // header and also included in the signature.
                TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                long timestamp = (long)ts.TotalMilliseconds;
                //要Post的数据字典（根据接口需要进行类型修改）            
                string json = data.ToJson().StringToUnicode();
                // SignKey is the MD5 of nonce, timestamp and the Unicode-escaped request JSON, so
                // the service can check all three headers against the body.
                string token = Md5Helper.Hash(nonce + timestamp.ToString() + json);

                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("Nonce", nonce);
                header.Add("Timestamp", timestamp.ToString());
                header.Add("SignKey", token);
                //接口提交API Json格式
                var address = $"{(Extensions.IsNotEmpty(Config.GetValue("PicServiceUrl")) ? Config.GetValue("PicServiceUrl") : "https://pic-search.example")}/api/Search/SearchImageByPic";
                var searchRes = HttpServiceInfo.PostAsAsync<dynamic>(address, data, header).GetAwaiter().GetResult();
                // A null response or any non-zero Code returns an empty result with "查无数据", and
                // nothing is cached.
                if (searchRes?.Code != 0)
                {
                    return new ResEntity<ResSearchProductByPic>() { Data = new ResSearchProductByPic(), Msg = "查无数据" };
                }
                resData = searchRes.Data.ToObject<SearchProductByPicModel>();
                #endregion  
                if (Extensions.IsEmpty(resData) == false)
                    redisCache.WriteCache(resData, redis, DateTime.Now.AddMinutes(5));
            }
            var ids = resData?.Auctions.Select(n => n.ProductId).ToList();
            resResult.Data.PicInfo = resData?.PicInfo;
            // Fetches page 1 with Rows set to Num; a Score sort becomes CreateDate here, because
            // products get their scores only after this lookup.
            var argProductList = new ReqProductList()
            {
                Pagination = new Pagination { Page = 1, Rows = (int)data.Num, Sidx = data.Pagination == null ? "CreateDate" : data.Pagination?.Sidx == "Score" ? "CreateDate" : data.Pagination?.Sidx, Sord = data.Pagination?.Sord ?? "desc" },
                ProductSearch = new ProductSearch { ProductId = ids },
                MainStoneMark = 2,
                CustomerId = client.Data.CustomerId,
            };
            var resProductList = ProductList(argProductList);
            foreach (var item in resProductList.Data)
            {
                // Each product takes the score of the first search match with the same ProductId.
                item.Score = resData?.Auctions.Where(n => n.ProductId == item.ProductId).Select(n => n.Score).FirstOrDefault();
            }
            // With the default Sidx of "Score", products are re-sorted by their scores parsed as
            // decimals, highest first.
            if (pagination.Sidx == "Score")
                resProductList.Data = resProductList.Data.OrderByDescending(n => decimal.Parse(n.Score)).ToList();
            // Page 2 with 10 rows skips 10 and takes 10, giving items 11 to 20 of at most Num
            // products.
            resProductList.Data = resProductList.Data.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows).ToList();
            resResult.Data.productList =resProductList.Data;
            return resResult;
        }
    }
}
