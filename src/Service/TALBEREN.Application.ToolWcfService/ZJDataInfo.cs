/*
 * Builds the detail view of one inlay product for a customer and caches the assembled result. The
 * method first checks that an identifier is present, then resolves the user and account. It tries
 * a cached result and, on a hit, only refreshes the collect flag. On a miss it gathers the role
 * mark, product, gold price, add-price list, collections, images, flash sale, stock options and
 * shipping tips, logs the view, and writes the result to the cache. It relies on the fields
 * client, dataService, redisCache and DataExpireTime, which are declared outside this method.
 */
using Dapper;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Learun.DataBase.Repository;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System.Security.Cryptography;
using System.Net.Http;
using System.Diagnostics;
using System.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智款 数据域实现类
    /// </summary>
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 精品包商品详情
        /// </summary>
        /// <param name="data">入参：必须输入qua码或者productid</param>
        /// <returns></returns>
        public ResEntity<ResInlayProduct> InlayProduct(ReqStoreProduct data, RequestHead<ClientEntity> Client = null)
        {
            // On each early return below, Code and Msg are set and Data is left empty.
            var result = new ResEntity<ResInlayProduct>();
            // A passed Client overwrites the instance field client, so this call and any later
            // call on the same instance use it.
            if (Client != null)
            {
                client = Client;
            }
            // At least one identifier is required, and a ProductIntId of 0 counts as absent.
            if (data.ProductId.IsEmpty() && data.GoodsNo.IsEmpty() && data.ProductIntId == 0)
            {
                result.Code = EnumCode.ParaError;
                result.Msg = "款号参数不能全为空。";
                return result;
            }

            // Any exception below becomes an error result carrying the request JSON.
            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                //经销商id
                string customerId = data.CustomerId.IsEmpty() ? user.CustomerId : data.CustomerId;
                // customerId is the request's CustomerId, or the user's own CustomerId when the
                // request has none; if no account is found for it, the method stops.
                var accoutInfo = dataService.GetAccountInfo(customerId, null);
                if (accoutInfo == null)
                {
                    result.Code = EnumCode.ParaError;
                    result.Msg = "客户信息获取失败";
                    return result;
                }
                // UseRedisCache is a local set to true, so the cache branch runs on every call.
                string CacheKey = "";
                bool UseRedisCache = true;
                if (UseRedisCache)
                {
                    // Frame 0 names this method, so a customer code C01, customer 100 and
                    // ProductId P9 give "ToolWcfService_ZJDataInfo_InlayProduct_C01_100_P9". Only
                    // the first non-empty identifier is appended, in the order ProductId, GoodsNo,
                    // ProductIntId. The same product asked for by different identifiers therefore
                    // gets separate entries.
                    CacheKey = "ToolWcfService_ZJDataInfo_" + new StackTrace().GetFrame(0).GetMethod().Name + "_" + user.CustomerEnCode + "_" + customerId;
                    if (!data.ProductId.IsEmpty())
                    {
                        CacheKey = CacheKey + "_" + data.ProductId;
                    }
                    else if (!data.GoodsNo.IsEmpty())
                    {
                        CacheKey = CacheKey + "_" + data.GoodsNo;
                    }
                    else if (data.ProductIntId != 0)
                    {
                        CacheKey = CacheKey + "_" + data.ProductIntId;
                    }

                    var resultValue = redisCache.GetCache<ResInlayProduct>(CacheKey);
                    // A cached entry is reused unless it holds a flash sale whose EndDate is at or
                    // before now. An ended sale forces a full rebuild so the sale price is not
                    // served.
                    if (resultValue != null && !(resultValue.FlashSale != null && resultValue.FlashSale.EndDate.ToDate() <= DateTime.Now))
                    {

                        // The collection owner is the request OpenId, falling back to the user's
                        // UserId.
                        string openidGH = data.OpenId.IsEmpty() ? user?.UserId : data?.OpenId;

                        if (openidGH.IsNotEmpty())
                        {
                            // The collections key matches key3 on the miss path, so both paths
                            // share one cache entry per openid.
                            string key = "ToolWcfService_ZJDataInfo_Collect_" + openidGH;
                            var collect = redisCache.GetCache<List<CustomerCollectionEntity>>(key);
                            List<CustomerCollectionEntity> data2 = new List<CustomerCollectionEntity>();
                            // Reset first, because the cached object may still carry a flag from
                            // whoever built it.
                            resultValue.IsCollect = 0;
                            if (collect != null)
                            {
                                data2 = collect;
                            }
                            else
                            {
                                data2 = dataService.GetCustomerCollections(openidGH);
                                // Only non-empty lists are cached, so a user with no collections
                                // reaches the data service on every request.
                                if (UseRedisCache && data2.IsNotEmptyList())
                                {
                                    redisCache.WriteCache(data2, key, DateTime.Now.AddMinutes(DataExpireTime));
                                }
                            }
                            // The product counts as collected when any collection entry has the
                            // same ProductId.
                            if (data2.IsNotEmptyList() && data2.Where(t => t.ProductId == resultValue.ProductId).IsNotEmptyList())
                            {
                                resultValue.IsCollect = 1;
                            }
                        }
                        // A hit returns without the browse log, the message push or a new tips
                        // calculation, and Msg is left unset; TipsHtml is the text cached when the
                        // entry was built.
                        result.Data = resultValue;
                        return result;
                    }
                }

                //查询客户角色
                ZJCommonInfo commonInfo = new ZJCommonInfo(client);
                // The role mark for channel "Four9ToThree9Mark" is used as an int in the product
                // search and as a bool in SearchExpendModel.
                var Four9ToThree9Mark = commonInfo.GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }, null).Data.ToInt();

                // The search filters by user.CustomerId rather than the resolved customerId.
                // ProductIntId is sent as a string even when it is 0.
                var product = dataService.GetProductEntity(new ProductSearch
                {
                    CustomerId = user.CustomerId,
                    ProductId = data.ProductId.IsNotEmpty() ? new List<string> { data.ProductId } : null,
                    GoodsNos = data.GoodsNo.IsNotEmptyList() ? new List<string> { data.GoodsNo } : null,
                    ProductIntId = data.ProductIntId.ToString(),
                    //集团客户
                    Four9ToThree9Mark = Four9ToThree9Mark,
                    MainStoneMark = 1
                }
                );
                // A null product is reported as ProductOffShelf.
                if (product == null)
                {
                    result.Code = EnumCode.ProductOffShelf;
                    result.Msg = "商品已下架。";
                    result.Data = null;
                    return result;
                }
                // EnabledMark and accoutInfo.PlusMark are overwritten before conversion, so
                // OwnDataConvert sees 1 and 2 whatever was loaded.
                product.EnabledMark = 1;

                accoutInfo.PlusMark = 2;
                //金价
                var goldPrice = commonInfo.GetBaseGoldPrice(null, null).Data;
                //加价
                List<ClientAddPriceModel> clientPriceList = new List<ClientAddPriceModel>();
                // The add-price list is cached per customer code. It is computed from the gold
                // price current at build time and reused until it expires.
                string key2 = "ToolWcfService_ZJDataInfo_AddPriceModel_" + user.CustomerEnCode;
                var AddPrice = redisCache.GetCache<List<ClientAddPriceModel>>(key2);
                if (AddPrice != null)
                {
                    clientPriceList = AddPrice;
                }
                else
                {
                    // If Data is null, clientPriceList becomes null and is neither cached nor
                    // non-empty.
                    clientPriceList = GetCustomerPriceRate(null, goldPrice, client).Data?.ClientAddPriceList;
                    if (UseRedisCache && clientPriceList.IsNotEmptyList())
                    {
                        redisCache.WriteCache(clientPriceList, key2, DateTime.Now.AddMinutes(DataExpireTime));
                    }
                }
                //客户收藏商品
                string openid = (data.OpenId.IsEmpty() ? user?.UserId : data.OpenId);
                // This repeats the collect check from the hit branch for the product just loaded.
                string key3 = "ToolWcfService_ZJDataInfo_Collect_" + openid;
                var collect2 = redisCache.GetCache<List<CustomerCollectionEntity>>(key3);
                List<CustomerCollectionEntity> data3 = new List<CustomerCollectionEntity>();
                product.IsCollect = 0;
                if (collect2 != null)
                {
                    data3 = collect2;
                }
                else
                {
                    data3 = dataService.GetCustomerCollections(data.OpenId.IsEmpty() ? user.UserId : data.OpenId);
                    if (UseRedisCache && data3.IsNotEmptyList())
                    {
                        redisCache.WriteCache(data3, key3, DateTime.Now.AddMinutes(DataExpireTime));
                    }
                }
                if (data3.IsNotEmptyList() && data3.Where(t => t.ProductId == product.ProductId).IsNotEmptyList())
                {
                    product.IsCollect = 1;
                }
                var sendModel = new SearchExpendModel()
                {
                    Four9ToThree9Mark = Four9ToThree9Mark.ToBool()
                };
                var imageList = dataService.GetProductImgList(product.ProductId).ToList();
                // The images, gold price, add-price list, account and role flag are all combined
                // into the response here.
                result.Data = OwnDataConvert.ResInlayProduct(product, imageList, goldPrice, clientPriceList, accoutInfo, sendModel);
                // Only the first flash sale is used. For SellPrice "1200" and PriceValue 999,
                // OriginalPrice becomes 1200 and SellPrice becomes "999".
                var flashSaleInfo = new ActivityInfo(client).GetFlashSaleInfo(new List<string> { result.Data.ProductId });
                if (flashSaleInfo?.Count > 0)
                {
                    result.Data.FlashSale = flashSaleInfo.FirstOrDefault();
                    result.Data.FlashSale.OriginalPrice = Convert.ToDouble(result.Data.SellPrice);
                    result.Data.SellPrice = result.Data.FlashSale.PriceValue.ToString();
                }

                //查询库存
                var stockInfo = InlayProductStockList(new ReqProductStockList { ProductId = product.ProductId }, client, null, null);
                if (stockInfo.Code != EnumCode.Success)
                {
                    result.Msg = stockInfo.Msg;
                    result.Code = EnumCode.ParaError;
                    result.Data = null;
                    return result;
                }
                else
                {
                    var stockData = stockInfo.Data;
                    // With no stock rows, the option lists and SellPrice stay as the conversion
                    // set them.
                    if (stockData.IsNotEmptyList())
                    {
                        // Sizes must parse above 0 and are de-duplicated, with Name getting the
                        // unit appended. The order is by string Id, so "10" sorts before "9".
                        result.Data.StockSizes = stockData.Where(t => t.StockSize.IsNotEmpty() && t.StockSize.ToDecimal() > 0).GroupBy(m => m.StockSize, (m, n) => new Value<string> { Id = m, Name = $"{m}{result.Data.UnitName}" }).OrderBy(t => t.Id).ToList();
                        // Grouping is by weight and name together, so one weight with two names
                        // yields two entries.
                        result.Data.StoneWeights = stockData.Where(t => t.StoneWeight.IsNotEmpty()).GroupBy(m => new { m.StoneWeight, m.StoneWeightName }, (m, n) => new Value<decimal> { Id = Convert.ToDecimal(m.StoneWeight.ToString("G0")), Name = m.StoneWeightName ?? "" }).OrderBy(t => t.Id).ToList();
                        // Clarities follow ClaritysSort.GetSortCode, while colors sort
                        // alphabetically.
                        result.Data.Claritys = stockData.Where(t => t.Clarity.IsNotEmpty()).GroupBy(m => m.Clarity).OrderBy(n => ClaritysSort.GetSortCode(n.Key)).Select(o => o.Key).ToList();
                        result.Data.Colors = stockData.Where(t => t.Color.IsNotEmpty()).GroupBy(m => m.Color).OrderBy(n => n.Key).Select(o => o.Key).ToList();
                        // The lowest stock price replaces SellPrice, including a flash-sale price
                        // set above.
                        result.Data.SellPrice = stockData.Min(t => t.SellPrice).ToString(); //实际价格
                    }
                }
                // tipsTemplate keeps the unreplaced @Data placeholder so the weekend branches can
                // substitute afresh.
                var tipsHtml = $"<span style='font-size:14px;'><span style='color:red'>@Data</span></span>";
                var tipsTemplate = tipsHtml;

                var shipTime = DateTime.Now.AddDays(1).ToString("MM月dd日");
                var tipsTimeCfg = Config.GetValue("ProductTipsTime");
                var tipsTimeShenzCfg = Config.GetValue("ProductTipsTime");
                // SelfScmCodes is a comma list, and membership of ScmEnCode chooses which cutoff
                // variable fills the text.
                var scmCodeLt = Config.GetValue("SelfScmCodes").Split(',').ToList();
                if (scmCodeLt.Contains(result.Data.ScmEnCode))
                {
                    tipsHtml = tipsHtml.Replace("@Data", $"{tipsTimeShenzCfg}前完成付款，预计当天配送!");
                }
                else
                {
                    tipsHtml = tipsHtml.Replace("@Data", $"{tipsTimeCfg}前完成付款，预计当天配送!");
                }
                // On Saturday the delivery date is two days ahead (Monday, as MM月dd日), and the
                // text asks for payment before tomorrow's cutoff.
                if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
                {
                    shipTime = DateTime.Now.AddDays(2).ToString("MM月dd日");
                    if (scmCodeLt.Contains(result.Data.ScmEnCode))
                    {
                        tipsHtml = tipsTemplate.Replace("@Data", $"现在至明天{tipsTimeShenzCfg}前完成付款，预计{shipTime}配送!");
                    }
                    else
                    {
                        tipsHtml = tipsTemplate.Replace("@Data", $"现在至明天{tipsTimeCfg}前完成付款，预计{shipTime}配送!");
                    }
                }
                // On Sunday the date is one day ahead, which is Monday, and the text also asks for
                // a payment screenshot.
                if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)//周日
                {
                    shipTime = DateTime.Now.AddDays(1).ToString("MM月dd日");
                    if (scmCodeLt.Contains(result.Data.ScmEnCode))
                    {
                        tipsTimeCfg = tipsTimeShenzCfg;
                    }
                    tipsHtml = tipsTemplate.Replace("@Data", $"{tipsTimeCfg}前付款并上传凭证截图，预计周一（{shipTime}）发货！");
                }
                // The tips are attached only when the ShowTips setting converts to true.
                if (Config.GetValue("ShowTips").ToBool())
                {
                    result.Data.TipsHtml = tipsHtml;
                }

                // Requests whose AppId is "31" skip the browse log and the message push.
                if (client.AppId != "31")
                {
                    //浏览记录
                    CustomerApiLogEntity logEntity = new CustomerApiLogEntity();
                    // A failed log save is only recorded and does not fail the request. KeyData is
                    // ProductId, which is empty when the caller used GoodsNo or ProductIntId.
                    try
                    {
                        logEntity = new CustomerApiLogEntity
                        {
                            ApiLogId = Guid.NewGuid().ToString(),
                            Category = 1,
                            ApiCode = new StackTrace().GetFrame(0).GetMethod().Name,
                            CustomerId = user.CustomerId,
                            StoreCustomerId = user.UserId,
                            WechatId = "",
                            WechatNickName = user.Nickname,
                            KeyData = data.ProductId,
                            CreateDate = DateTime.Now
                        };
                        CommonNaturalBLL<CustomerApiLogEntity> commonNaturalBLL = new CommonNaturalBLL<CustomerApiLogEntity>();
                        commonNaturalBLL.SaveEntity(logEntity, "");
                    }
                    catch (Exception ex)
                    {
                        LogCommon.GetRequestJson(2, OperationType.Visit, nameof(CustomerApiLogEntity) + "_" + new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), ex.Message ?? "");
                    }
                    //更新消息
                    try
                    {
                        if (logEntity != null)
                        {
                            // The push passes the ProductId as OrderId.
                            new ZJCommonInfo(client).PushMqMsg(new ReqPushMsgModel { OrderId = data.ProductId }, client, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogCommon.GetRequestJson(2, OperationType.Visit, nameof(CustomerApiLogEntity) + "_" + new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), ex.Message ?? "");
                    }
                }
                Utils.WriteLog("End\t\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
                result.Msg = "获取成功";
                // The cache is written only on the success path, so the stored entry includes the
                // stock options and tips from this moment. It expires after DataExpireTime
                // minutes.
                if (UseRedisCache)
                {
                    redisCache.WriteCache(result.Data, CacheKey, DateTime.Now.AddMinutes(DataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // The error message appends the request JSON and is tagged with this method's
                // name.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
    }
}
