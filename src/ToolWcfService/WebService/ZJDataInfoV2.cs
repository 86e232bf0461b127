/*
 * Builds the detail view of one inlay product for the calling user, first trying a Redis copy
 * keyed by customer and product identifier and otherwise assembling it from the data service. On a
 * cache hit only the user's collection flag is recomputed before returning. On a miss it loads the
 * account, role mark, product, gold prices, collections and images, converts them through
 * OwnDataConvertV2, then applies flash-sale pricing, stock-derived option lists and a delivery
 * tip. Unless AppId is "31" it also writes a browse log and pushes a queue message, then stores
 * the finished result in Redis. Every helper reads the instance's client field, which the optional
 * Client argument replaces.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Web;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using System.Diagnostics;
using System.Web;
using System.Security.Cryptography;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2 
    {
        #region intTest
        /// <summary>
        /// Returns Fail when no identifier is given or the account is missing, ZWSJ when no product
        /// matches, Fail with the stock call's message when stock lookup fails, and otherwise the
        /// filled detail; exceptions inside the try go to result.Error.
        /// </summary>
        public ResEntity<ResInlayProduct> InlayProduct(ReqStoreProduct data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResInlayProduct> result = new ResEntity<ResInlayProduct>();
            // The field itself is reassigned, so the new client also applies to later calls on
            // this instance, not just this one.
            if (Client != null)
            {
                client = Client;
            }

            // At least one of ProductId, GoodsNo or a nonzero ProductIntId is required; this check
            // sits outside the try, so anything it throws is not caught by the handler below.
            if (data.ProductId.IsEmpty() && data.GoodsNo.IsEmpty() && data.ProductIntId == 0)
            {
                result.Code = EnumCode.Fail;
                result.Msg = "款号参数不能全为空。";
                return result;
            }

            try
            {
                
                ClientEntity personal = TjCommon.GetUser(client);

                // A CustomerId sent in the request overrides the user's own; the account lookup
                // and cache key use it, while the product search below still uses
                // personal.CustomerId.
                string CustomerId = data.CustomerId.IsEmpty() ? personal.CustomerId : data.CustomerId;
                
                /*客户平台信息*/
                ClientCustomerMainEntity scmMainInfo = dataService.GetAccountInfo(CustomerId);
                if (scmMainInfo == null)
                {
                    result.Code = EnumCode.Fail;
                    result.Msg = "客户信息获取失败";
                    return result;
                }
                string cacheKey = "";
                bool isCache =true;
                if (isCache)
                {
                    // Only the first present identifier is appended, in the order ProductId,
                    // GoodsNo, ProductIntId; e.g. enCode E1, customer C1, ProductId P9 gives
                    // "..._InlayProduct_E1_C1_P9", so one product asked for by different
                    // identifiers is cached under separate keys.
                    cacheKey = $"ToolWcfService_ZJDataInfoV2_{new StackTrace().GetFrame(0).GetMethod().Name}_{personal.CustomerEnCode}_{CustomerId}";
                    if (!data.ProductId.IsEmpty())
                    {
                        cacheKey = cacheKey + "_" + data.ProductId;
                    }
                    else if (!data.GoodsNo.IsEmpty())
                    {
                        cacheKey = cacheKey + "_" + data.GoodsNo;
                    }
                    else if (data.ProductIntId != 0)
                    {
                        cacheKey = cacheKey + "_" + $"{data.ProductIntId}";
                    }

                    ResInlayProduct resultValue = redisCache.GetCache<ResInlayProduct>(cacheKey);
                    // A cached entry is ignored when it carries a flash sale whose EndDate has
                    // passed; the rebuilt result then overwrites the same key at the end.
                    if (resultValue != null && !(resultValue.FlashSale != null && resultValue.FlashSale.EndDate.ToDate() <= DateTime.Now))
                    {
                        // The collection flag depends on the viewer, so it is reset to 0 and
                        // recomputed here, keyed by OpenId if given, otherwise the user's UserId.
                        string cachedCollectUserId = data.OpenId.IsEmpty() ? personal?.UserId : data?.OpenId;
                        if (cachedCollectUserId.IsNotEmpty())
                        {
                            var cachedCollectRedisKey = $"ToolWcfService_ZJDataInfoV2_Collect_{cachedCollectUserId}";
                            var cachedCollectRedisValue =
                                redisCache.GetCache<List<CustomerCollectionEntity>>(cachedCollectRedisKey);
                            List<CustomerCollectionEntity> cachedCollectData = new List<CustomerCollectionEntity>();
                            resultValue.IsCollect = 0;
                            // Collections share a per-user key with the miss path below; an empty
                            // list is never written, so a user without collections reaches the
                            // data service on every request.
                            if (cachedCollectRedisValue == null)
                            {
                                cachedCollectData = dataService.GetCustomerCollections(cachedCollectUserId);
                                if (isCache && cachedCollectData.IsNotEmptyList())
                                {
                                    redisCache.WriteCache<List<CustomerCollectionEntity>>(
                                        cachedCollectData, cachedCollectRedisKey, DateTime.Now.AddMinutes(DataExpireTime));
                                }
                            }
                            else
                            {
                                cachedCollectData = cachedCollectRedisValue;
                            }

                            // IsCollect becomes 1 when any collection entry's ProductId equals the
                            // cached product's ProductId.
                            if (cachedCollectData.IsNotEmptyList() && cachedCollectData
                                .Where(t => t.ProductId == resultValue.ProductId)
                                .IsNotEmptyList())
                                resultValue.IsCollect = 1;
                        }

                        result.Data = resultValue;
                        return result;
                    }
                }

                ZJCommonInfo zj = new ZJCommonInfo(client);
                // The role mark is fetched through channel "Four9ToThree9Mark" as an int; it feeds
                // the product search and, as a bool, SearchExpendModel for price conversion.
                int Four9ToThree9Mark = zj.GetCustomerRoleMark(
                        new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }, null).Data
                    .ToInt();
                // ProductIntId is always passed as text, so an absent id is sent as "0"; GoodsNo
                // is tested as a character sequence via IsNotEmptyList<char>.
                ResProduct product = dataService.GetProductEntity(new ProductSearch
                {
                    CustomerId = personal.CustomerId,

                    ProductId = data.ProductId.IsNotEmpty() ? new List<string> { data.ProductId } : null,
                    GoodsNos = data.GoodsNo.IsNotEmptyList<char>() ? new List<string> { data.GoodsNo } : null,
                    ProductIntId = $"{data.ProductIntId}",
                    Four9ToThree9Mark = Four9ToThree9Mark,
                    MainStoneMark = 1
                });
                if (product == null)
                {
                    result.Code = EnumCode.ZWSJ;
                    result.Msg = "商品已下架。";
                    result.Data = null;
                    return result;
                }

                // EnabledMark is forced to 1 on the loaded product before conversion.
                product.EnabledMark = 1;

                scmMainInfo.PlusMark = 2; //设置为普通会员 查询基准价


                /* 获取金价 */
                List<ResGetGoldPrice> baseGoldPriceList = zj.GetBaseGoldPrice(null).Data;

                /* 查询用户是否收藏 */
                string appCollectUserId = data.OpenId.IsEmpty() ? personal.UserId : data.OpenId;
                // Same key format as the cache-hit path, so both paths read and fill one per-user
                // collection cache.
                var appCollectRedisKey = $"ToolWcfService_ZJDataInfoV2_Collect_{appCollectUserId}";
                var appCollectRedisValue = redisCache.GetCache<List<CustomerCollectionEntity>>(appCollectRedisKey);
                List<CustomerCollectionEntity> appCollectData = new List<CustomerCollectionEntity>();
                product.IsCollect = 0;
                if (appCollectRedisValue == null)
                {
                    appCollectData = dataService.GetCustomerCollections(
                        data.OpenId.IsEmpty() ? personal.UserId : data.OpenId);
                    if (isCache && appCollectData.IsNotEmptyList())
                    {
                        redisCache.WriteCache<List<CustomerCollectionEntity>>(
                            appCollectData, appCollectRedisKey, DateTime.Now.AddMinutes(DataExpireTime));
                    }
                }
                else
                {
                    appCollectData = appCollectRedisValue;
                }

                if (appCollectData.IsNotEmptyList() && appCollectData
                    .Where(t => t.ProductId == product.ProductId)
                    .IsNotEmptyList())
                    product.IsCollect = 1;

                SearchExpendModel searchExpend = new SearchExpendModel
                {
                    Four9ToThree9Mark = Four9ToThree9Mark.ToBool()
                };

                /*商品图片*/
                List<ImageAlbumsEntity> imgList =
                    dataService.GetProductImgList(product.ProductId).ToList();

                // The fourth argument is null; the account object passed here already carries the
                // PlusMark set above.
                result.Data = OwnDataConvertV2.ResInlayProduct(product, imgList, baseGoldPriceList, null, scmMainInfo,
                    searchExpend);
                #region 闪购

                // When a sale exists its first entry is attached, its OriginalPrice takes the
                // current SellPrice and SellPrice becomes PriceValue: SellPrice "1200" with
                // PriceValue 999 gives OriginalPrice 1200 and SellPrice "999"; the stock block
                // below may overwrite SellPrice again.
                var flashSale = new ActivityInfo(client).GetFlashSaleInfo(new List<string>() { result.Data.ProductId });
                if (flashSale?.Count > 0)
                {
                    result.Data.FlashSale = flashSale.FirstOrDefault();
                    result.Data.FlashSale.OriginalPrice = Convert.ToDouble(result.Data.SellPrice);
                    result.Data.SellPrice = result.Data.FlashSale.PriceValue.ToString();
                }

                #endregion

                /*    获取预览的商品库存   */


                ResEntity<List<ResInlayProductStock>> stockRes = InlayProductStockList(
                    new ReqProductStockList
                    {
                        ProductId = product.ProductId
                    },
                    client);

                // A stock failure discards the product already built and returns Fail with the
                // stock message; nothing is cached on this path.
                if (stockRes.Code != EnumCode.Success)
                {
                    result.Msg = stockRes.Msg;
                    result.Code = EnumCode.Fail;
                    result.Data = null;

                    return result;
                }


                var data1 = stockRes.Data;
                if (data1.IsNotEmptyList())
                {
                    // Only sizes that parse to a positive decimal are kept, duplicates collapse,
                    // Name appends UnitName, and ordering is by the Id string, so "10" sorts
                    // before "9".
                    result.Data.StockSizes = data1.Where(t => t.StockSize.IsNotEmpty() && t.StockSize.ToDecimal() > decimal.Zero)
                        .GroupBy(m => m.StockSize)
                        .Select(n => new Value<string>
                        {
                            Id = n.Key,
                            Name = n.Key + result.Data.UnitName
                        }).OrderBy(t => t.Id).ToList();

                    // Groups on the weight and name pair, so one weight listed with two different
                    // names yields two entries.
                    result.Data.StoneWeights = data1.Where(t => t.StoneWeight.IsNotEmpty())
                        .GroupBy(m => new { m.StoneWeight, m.StoneWeightName })
                        .Select(n => new Value<decimal>
                        {
                            Id = Convert.ToDecimal(n.Key.StoneWeight.ToString("G0")),
                            Name = n.Key.StoneWeightName ?? ""
                        }).OrderBy(t => t.Id).ToList();

                    // Clarity values are ordered by each value's GetSortCode rather than
                    // alphabetically.
                    result.Data.Claritys = data1.Where(t => t.Clarity.IsNotEmpty())
                        .GroupBy(m => m.Clarity)
                        .OrderBy(n =>
                        {
                            return n.Key.GetSortCode();
                        }).Select(o => o.Key).ToList();

                    result.Data.Colors = data1.Where(t => t.Color.IsNotEmpty()).GroupBy(m => m.Color)
                        .OrderBy(n => n.Key)
                        .Select(o => o.Key)
                        .ToList();
                    // SellPrice becomes the lowest SellPrice over every stock row, including rows
                    // the filters above dropped, and replaces any flash-sale price set earlier.
                    result.Data.SellPrice = data1.Min(t => t.SellPrice).ToString();
                }


                // 配送时间

                string tipsTemplate = $"<span style='font-size:14px;'><span style='color:red'>@Data</span></span>";
                // The weekday branches below rebuild from tipsTemplate rather than tipsHtml, so on
                // weekends they replace the weekday text outright.
                string tipsHtml = tipsTemplate;

                string DeliveryTipTimeNormal=Config.GetValue("ProductTipsTime");
                string DeliveryTipTimeSelf = Config.GetValue("ProductTipsTime");


                // SelfScmCodes is a comma-separated config list matched exactly against ScmEnCode,
                // with no trimming of spaces; membership picks the self tip time over the normal
                // one.
                List<string> selfScmCodes = Config.GetValue("SelfScmCodes").Split(',').ToList();
                if (selfScmCodes.Contains(result.Data.ScmEnCode))
                {
                    tipsHtml = tipsHtml.Replace("@Data",
                        DeliveryTipTimeSelf + "前完成付款，预计当天配送!");
                }
                else
                {
                    tipsHtml = tipsHtml.Replace("@Data",
                        DeliveryTipTimeNormal + "前完成付款，预计当天配送!");
                }



                /*   周六的显示配送时间  */
                if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
                {
                    // On Saturday the date two days ahead, the coming Monday, is formatted into
                    // the message.
                    DateTime after2Day = DateTime.Now.AddDays(2);
                    string monday = after2Day.ToString("MM月dd日");
                    if (selfScmCodes.Contains(result.Data.ScmEnCode))
                    {
                        tipsHtml = tipsTemplate.Replace("@Data",
                            "现在至明天" + DeliveryTipTimeSelf + "前完成付款，预计" + monday + "配送!");
                    }
                    else
                    {
                        tipsHtml = tipsTemplate.Replace("@Data",
                            "现在至明天" + DeliveryTipTimeNormal + "前完成付款，预计" + monday + "配送!");
                    }
                }


                /*   周日的显示配送时间  */
                if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                {
                    // On Sunday one day ahead is the Monday; for self codes the normal time
                    // variable is overwritten so one message string serves both cases.
                    DateTime after2Day = DateTime.Now.AddDays(1);
                    string monday = after2Day.ToString("MM月dd日");
                    if (selfScmCodes.Contains(result.Data.ScmEnCode))
                    {
                        DeliveryTipTimeNormal = DeliveryTipTimeSelf;
                    }
                    tipsHtml = tipsTemplate.Replace("@Data",
                        DeliveryTipTimeNormal + "前付款并上传凭证截图，预计周一（$" + monday + "）发货！");
                }

                // When ShowTips is false the tip text is still built but TipsHtml is left unset.
                if (Config.GetValue("ShowTips").ToBool())
                    result.Data.TipsHtml = tipsHtml;


                #region 写入浏览日志

                // AppId "31" skips both the browse log and the queue push.
                if (client.AppId != "31")
                {
                    // Each failure in saving the log or pushing the message is logged through
                    // LogCommon with the request JSON and swallowed, so the detail is still
                    // returned and cached.
                    CustomerApiLogEntity logEntity = new CustomerApiLogEntity();
                    try
                    {
                        logEntity = new CustomerApiLogEntity()
                        {
                            ApiLogId = Guid.NewGuid().ToString(),
                            Category = 1,
                            ApiCode = new StackTrace().GetFrame(0).GetMethod().Name,
                            CustomerId = personal.CustomerId,
                            StoreCustomerId = personal.UserId,
                            WechatId = "",
                            WechatNickName = personal.Nickname,
                            KeyData = data.ProductId,
                            CreateDate = DateTime.Now
                        };

                        new CommonNaturalBLL<CustomerApiLogEntity>().SaveEntity(logEntity, "");
                    }
                    catch (Exception e)
                    {
                        LogCommon.GetRequestJson(2, Operator.Save,
                            $"{nameof(CustomerApiLogEntity)}_{new StackTrace().GetFrame(0).GetMethod().Name}",
                            data.ToJson(),
                            e.Message ?? "");
                    }
                    #region 推送消息

                    try
                    {
                        if (logEntity != null)
                        {
                            // The product's ProductId is carried in the OrderId field of the
                            // pushed message, with MqMark set.
                            new ZJCommonInfo(client).PushMqMsg(new ReqPushMsgModel()
                            {
                                OrderId = data.ProductId
                            }, Client: client, MqMark: true);
                        }
                    }
                    catch (Exception e)
                    {
                        LogCommon.GetRequestJson(2, Operator.Save,
                            $"{nameof(CustomerApiLogEntity)}_{new StackTrace().GetFrame(0).GetMethod().Name}",
                            data.ToJson(),
                            e.Message ?? "");
                    }

                    #endregion
                }

                #endregion

                Utils.WriteLog("End\t\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
                result.Msg = "获取成功";
                if (isCache)
                {
                    // Stored only after the full success path; the stored IsCollect belongs to
                    // this user, which is why the hit path recomputes it for each viewer.
                    redisCache.WriteCache<ResInlayProduct>(result.Data, cacheKey, DateTime.Now.AddMinutes(DataExpireTime));
                }
            }
            catch (Exception e)
            {
               
                // Only the original message text survives, followed by ";ErrData:" and the request
                // serialized to JSON.
                result.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()),
                    MethodBase.GetCurrentMethod().Name);
            }
          


            return result;
        }

        #endregion
    }
}
