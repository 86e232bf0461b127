/*
 * Builds the product-detail response for a single counter product, with caching of the final
 * result and of several inputs in Redis. Product resolves the customer and returns a cached
 * ResProduct when one is still valid. Otherwise it loads the product, price-rate data and the
 * user's collections, and converts them through OwnDataConvert. It then overlays any flash-sale
 * price, builds a payment and delivery tip, and logs the visit. It relies on the shared client,
 * dataService and redisCache fields and on the expiry settings of the partial class.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Operat;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 获取商品详情信息 针对正价专柜商品 组货时使用
        /// </summary>
        /// <param name="data">请求数据</param>
        /// <param name="Client">请求的通用实体信息</param>
        /// <returns></returns>
        public ResEntity<ResProduct> Product(ReqStoreProduct data, RequestHead<ClientEntity> Client = null)
        {
            var result = new ResEntity<ResProduct>().Create();
            try
            {
                #region 参数校验
                // A passed-in request head replaces the shared client field; when it is null, the
                // value already on the instance is used for every later call.
                if (Client != null)
                {
                    client = Client;
                }
                // At least one identifier is needed: ProductId, GoodsNo or a non-zero
                // ProductIntId. Lookup and the cache key both use whichever is supplied.
                if (data.ProductId.IsEmpty() && data.GoodsNo.IsEmpty() && data.ProductIntId==0)
                {
                    result.Code = EnumCode.EnumFail;
                    result.Msg = "款号参数不能全为空。";
                    return result;
                }
                #endregion
                #region 基础信息
                var clientEntity = TjCommon.GetUser(client);
                // An explicit CustomerId in the request takes precedence over the caller's own
                // customer for account lookup only; the cache key and product search below still
                // use clientEntity.CustomerId.
                var CustomerId = data.CustomerId.IsEmpty() ? clientEntity.CustomerId : data.CustomerId;
                var customer = dataService.GetAccountInfo(CustomerId);
                if (customer == null)
                {
                    result.Code = EnumCode.EnumFail;
                    result.Msg = "客户信息获取失败";
                    return result;
                }
                #region 缓存
                var cache = true;
                var cacheKey = "";
                if (cache)
                {
                    // The key is the prefix, the caller's CustomerId and the first non-empty
                    // identifier in the order ProductId, GoodsNo, ProductIntId. For example,
                    // customer C1 with ProductId P9 gives
                    // ToolWcfService_ZJDataInfo_Product__C1_P9; the doubled underscore comes from
                    // the prefix's trailing one plus the separator.
                    cacheKey = "ToolWcfService_ZJDataInfo_Product_";

                    cacheKey = cacheKey + "_" + clientEntity.CustomerId;
                    if (data.ProductId.IsNotEmpty())
                    {
                        cacheKey = cacheKey + "_" + data.ProductId;
                    }
                    else if (data.GoodsNo.IsNotEmpty())
                    {
                        cacheKey = cacheKey + "_" + data.GoodsNo;
                    }
                    else if (data.ProductIntId!=0)
                    {
                        cacheKey = cacheKey + "_" +data.ProductIntId;
                    }
                    var resultValue = redisCache.GetCache<ResProduct>(cacheKey);
                    // A cached product is reused unless it carries a flash sale whose end date is
                    // already past, so an expired sale forces a fresh build instead of serving
                    // stale sale pricing.
                    if (resultValue != null && !(resultValue.FlashSale != null && resultValue.FlashSale.EndDate.ToDate() <= DateTime.Now))
                    {
                        // The collection flag is per user, so it is recomputed for the current
                        // OpenId, or the caller's UserId when OpenId is empty, even on a cache
                        // hit.
                        var openId = !data.OpenId.IsEmpty() ? data?.OpenId : clientEntity?.UserId;
                        if (openId.IsNotEmpty())
                        {
                            var customerCollectionCacheKey = "ToolWcfService_ZJDataInfo_Collect_" + openId;
                            var collectionCache = redisCache.GetCache<List<CustomerCollectionEntity>>(customerCollectionCacheKey);
                            List<CustomerCollectionEntity> list = new List<CustomerCollectionEntity>();
                            resultValue.IsCollect = 0;
                            if (collectionCache != null)
                            {
                                list = collectionCache;
                            }
                            else
                            {
                                list = dataService.GetCustomerCollections(openId);
                                if (cache)
                                {
                                    // Only non-empty collection lists are cached, so a user with
                                    // no collections queries the database on every request.
                                    if (list.IsNotEmptyList())
                                    {
                                        redisCache.WriteCache(list, customerCollectionCacheKey, DateTime.Now.AddMinutes(DataExpireTime));
                                    }
                                }
                            }
                            if (list.IsNotEmptyList() && list.Where(t => t.ProductId == resultValue.ProductId).IsNotEmptyList())
                            {
                                resultValue.IsCollect = 1;
                            }
                        }
                        result.Data = resultValue;
                        if(result.Data.FlashSale != null)
                        {
                            // The remaining sale time is recomputed on each hit rather than taken
                            // from the cache; for example, an end time 30 seconds ahead yields
                            // LimitSecond 30.
                            result.Data.FlashSale.LimitSecond = (result.Data.FlashSale.EndDate.ToDate() - DateTime.Now).TotalSeconds.ToInt();
                            
                        }
                        return result;
                    }
                }
                #endregion
                var ZJActivityInfo = new ZJCommonInfo(client);

                // The role mark is fetched as a string and converted to an int for the product
                // search, and later to a bool for the conversion settings.
                var customerRoleMarks = ZJActivityInfo.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data;
                var Four9ToThree9Mark = customerRoleMarks.ToInt();
                var dataWcf = dataService;
                var product = dataWcf.GetProductEntity(new ProductSearch() { CustomerId = clientEntity.CustomerId,ProductId= data.ProductId.IsNotEmpty() ? new List<string>() { data.ProductId } : null , GoodsNos = data.GoodsNo.IsNotEmpty() ? new List<string>() { data.GoodsNo } : null ,ProductIntId= data.ProductIntId.ToString(),Four9ToThree9Mark = Four9ToThree9Mark });
                // A null product is reported with the off-shelf code rather than the generic
                // failure code.
                if (product == null)
                {
                    result.Code = EnumCode.EnumProductOffShelf;
                    result.Msg = "商品已下架。";
                    result.Data = null;
                    return result;
                }
                // These flags are overwritten on the loaded objects before they are passed into
                // OwnDataConvert.ResProduct below.
                product.EnabledMark = 1;
                customer.PlusMark = 2;
                #endregion
                var priceRateInfo = ZJActivityInfo.GetBaseGoldPrice().Data;
                var AddPriceModel = new List<ClientAddPriceModel>();
                // Price-rate rows are cached per CustomerEnCode, not per CustomerId, and are only
                // written back when the list is non-empty.
                var cacheAddPriceModelKey = "ToolWcfService_ZJDataInfo_AddPriceModel_" + clientEntity.CustomerEnCode;
                var cacheAddPriceModel = redisCache.GetCache<List<ClientAddPriceModel>>(cacheAddPriceModelKey);
                if (cacheAddPriceModel != null)
                {
                    AddPriceModel = cacheAddPriceModel;
                }
                else
                {
                    AddPriceModel = this.GetCustomerPriceRate(null, priceRateInfo, client).Data?.ClientAddPriceList;
                    if (cache)
                    {
                        if (AddPriceModel.IsNotEmptyList())
                        {
                            redisCache.WriteCache(AddPriceModel, cacheAddPriceModelKey, DateTime.Now.AddMinutes(DataExpireTime));
                        }
                    }
                }
                #region 收藏校验
                // This repeats the collection lookup for the cache-miss path. Here a list fetched
                // from the database is stored with LongDataExpireTime, while the cache-hit path
                // above stores it with DataExpireTime.
                var openId1 = !data.OpenId.IsEmpty() ? data?.OpenId : clientEntity?.UserId;
                var customerCollectionCacheKey1 = "ToolWcfService_ZJDataInfo_Collect_" + openId1;
                var collections = redisCache.GetCache<List<CustomerCollectionEntity>>(customerCollectionCacheKey1);
                var Customerlist = new List<CustomerCollectionEntity>();
                product.IsCollect = 0;
                if (collections != null)
                {
                    Customerlist = collections;
                }
                else
                {
                    Customerlist = dataService.GetCustomerCollections(data.OpenId.IsEmpty() ? clientEntity.UserId : data.OpenId);
                    if (cache)
                    {
                        if (Customerlist.IsNotEmptyList())
                        {
                            redisCache.WriteCache(Customerlist, customerCollectionCacheKey1, DateTime.Now.AddMinutes(LongDataExpireTime));
                        }
                    }
                }
                if (Customerlist.IsNotEmptyList() && Customerlist.Where(t => t.ProductId == product.ProductId).IsNotEmptyList())
                {
                    product.IsCollect = 1;
                }
                #endregion
                ResProduct resProduct;
                #region 数据转换
                var searchModel = new SearchExpendModel()
                {
                    Four9ToThree9Mark = Four9ToThree9Mark.ToBool(),
                };
                var imageList = dataService.GetProductImgList(product.ProductId).ToList();
                // The conversion combines the product, its images, the gold price info, the
                // per-customer price rates and the customer account into the response shape.
                resProduct = OwnDataConvert.ResProduct(product, imageList, priceRateInfo, AddPriceModel, customer, searchModel);
                result.Data = resProduct;
                #endregion
                #region 是否为秒杀商品
                var activityInfoTool = new ActivityInfo(client);

                var flashSaleInfo = activityInfoTool.GetFlashSaleInfo(new List<string>() { resProduct.ProductId });
                // Only the first flash-sale entry is used. The converted SellPrice becomes
                // OriginalPrice, the sale price replaces SellPrice, and the gold-weight range and
                // minimum other-fee price are zeroed.
                if (flashSaleInfo?.Count>0)
                {
                    result.Data.FlashSale= flashSaleInfo.FirstOrDefault();
                    result.Data.FlashSale.OriginalPrice = Convert.ToDouble(result.Data.SellPrice);
                    result.Data.SellPrice = (result.Data.FlashSale.PriceValue).ToString();
                    result.Data.MinGoldWeight = 0;
                    result.Data.MaxGoldWeight = 0;
                    result.Data.MinSaleOtherFeePrice = 0;
                }

                #endregion

                #region 加入商品锁价提示
                // The @Data placeholder is replaced with the tip text. The weekday tip is built
                // first; the Saturday and Sunday branches rebuild from the template, so they
                // replace it entirely.
                string tipsTemplate = "<span style='font-size:14px;'><span style='color:red'>@Data</span></span>";
                string tipsHtml = tipsTemplate;
                DateTime sendDate = DateTime.Now;

                sendDate = sendDate.AddDays(1);//送达日期
                var sendDateStr = sendDate.ToString("MM月dd日");
                var MainGJOrder8 = Config.GetValue("ProductTipsTime");
                string time = Config.GetValue("ProductTipsTime");
                // Supply-chain codes come from a comma-separated config value, and membership is
                // an exact string match against the product's ScmEnCode.
                var codes = Config.GetValue("SelfScmCodes").Split(',').ToList();
                if (codes.Contains(resProduct.ScmEnCode))
                {
                    tipsHtml = tipsHtml.Replace("@Data", time + "前完成付款，预计当天配送!");
                }
                else
                {
                    tipsHtml = tipsHtml.Replace("@Data", MainGJOrder8 + "前完成付款，预计当天配送!");
                }

                sendDate = DateTime.Now;
                // On Saturday the tip covers payment until tomorrow and names a delivery date two
                // days ahead. For example, a Saturday on the 6th shows 08-style text for the 8th,
                // formatted as MM月dd日.
                if (sendDate.DayOfWeek == DayOfWeek.Saturday)
                {
                    sendDate = DateTime.Now;
                    sendDate = sendDate.AddDays(2);//送达日期
                    var SatSendDateStr = sendDate.ToString("MM月dd日");
                    if (codes.Contains(resProduct.ScmEnCode))
                    {
                        tipsHtml = tipsTemplate.Replace("@Data", "现在至明天" + time + "前完成付款，预计" + SatSendDateStr + "配送!");
                    }
                    else
                    {
                        tipsHtml = tipsTemplate.Replace("@Data", "现在至明天" + MainGJOrder8 + "前完成付款，预计" + SatSendDateStr + "配送!");
                    }
                }
                sendDate = DateTime.Now;
                // On Sunday the tip asks for payment plus a voucher screenshot and names the next
                // day as the Monday shipping date.
                if (sendDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    sendDate = DateTime.Now;
                    sendDate = sendDate.AddDays(1);//送达日期
                    var SatSendDateStr = sendDate.ToString("MM月dd日");
                    if (codes.Contains(resProduct.ScmEnCode))
                    {
                        MainGJOrder8 = time;
                    }
                    tipsHtml = tipsTemplate.Replace("@Data", MainGJOrder8 + "前付款并上传凭证截图，预计周一（$" + SatSendDateStr + "）发货！");
                }
                // The tip is attached only when the ShowTips config converts to true; otherwise
                // TipsHtml keeps whatever the conversion set.
                if (Config.GetValue("ShowTips").ToBool())
                {
                    resProduct.TipsHtml = tipsHtml;
                }

                #endregion

                #region 记录业务
                // Visits from AppId 31 skip both the API log and the message push.
                if (client.AppId != "31")
                {
                    CustomerApiLogEntity customerApiLog = new CustomerApiLogEntity();
                    // Saving the log and pushing the message sit in separate try blocks, so a
                    // failed save is logged and does not stop the push. Neither failure aborts the
                    // response.
                    try
                    {
                        customerApiLog = new CustomerApiLogEntity()
                        {
                            //主键
                            ApiLogId = Guid.NewGuid().ToString(),
                            Category = 1,
                            ApiCode = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name,
                            //org,user
                            CustomerId = clientEntity.CustomerId,
                            //客户端meber
                            StoreCustomerId = clientEntity.UserId,
                            WechatId = "",
                            WechatNickName = clientEntity.Nickname,

                            //其他详细信息
                            KeyData = data.ProductId,
                            CreateDate = DateTime.Now
                        };
                        new CommonNaturalBLL<CustomerApiLogEntity>().SaveEntity(customerApiLog, "");
                    }
                    catch (Exception ex)
                    {
                        LogCommon.GetRequestJson(2, OperationType.Visit, "CustomerApiLogEntity_" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), ex.Message ?? "");
                    }
                    try
                    {
                        // The push is gated by a per-customer role mark and sends the ProductId in
                        // the OrderId field.
                        var marketMsgPushMark = ZJActivityInfo.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "MarketMsgPushMark" }).Data.ToBool();
                        if (customerApiLog != null && marketMsgPushMark)
                        {
                            new ZJCommonInfo(client).PushMqMsg(new ReqPushMsgModel() { OrderId = data.ProductId }, client, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogCommon.GetRequestJson(2, OperationType.Visit, "CustomerApiLogEntity_" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), ex.Message ?? "");
                    }
                }
                #endregion

                #region 设置返回结果
                Utils.WriteLog("End\t\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " ");
                result.Msg = "获取成功";
                // The whole response is cached, including this user's IsCollect and TipsHtml.
                // Later hits recompute IsCollect and LimitSecond but serve the cached tip text
                // unchanged.
                if (cache)
                {
                    redisCache.WriteCache(result.Data, cacheKey, DateTime.Now.AddMinutes(DataExpireTime));
                }
                return result;
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception is turned into an error result whose message carries the request
                // serialized as JSON, along with the method name.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                return result;
            }
        }
    }
}
