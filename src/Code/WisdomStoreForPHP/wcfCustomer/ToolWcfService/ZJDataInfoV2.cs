/*
 * Serves a product-detail request: it works out who is asking and for which customer, and returns
 * a Redis-cached product view when one exists and its flash sale has not ended. Otherwise it
 * builds the view from the data service and adds flash-sale pricing and a delivery tip. It then
 * logs the access, may push a message, and caches the result. The client field set at the start is
 * read later by the user lookup, ZJCommonInfo, ActivityInfo and the AppId log filter, so it must
 * be assigned first. On both the cached and the fresh path, favourite status comes from a separate
 * per-user collection cache.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// Returns a ResEntity whose Code and Msg carry failures instead of throwing; any exception
        /// inside is caught and reported with the serialized request attached.
        /// </summary>
        public ResEntity<ResProduct> Product(ReqStoreProduct data, RequestHead<ClientEntity> Client = null)
        {//商品详情（新增客户和商品的关系）
            ResEntity<ResProduct> res = new ResEntity<ResProduct>().Create();
            try
            {
                if (Client != null)
                {
                    // Client is stored in the instance field, so a later call on the same instance
                    // that passes no Client reuses this one.
                    client=Client;
                }

                // At least one of ProductId, GoodsNo or a non-zero ProductIntId must be given;
                // otherwise the method returns at once with an Exception code.
                if (data.ProductId.IsEmpty() && data.GoodsNo.IsEmpty()&& data.ProductIntId==0)
                {
                    res.Code = EnumCode.Exception;
                    res.Msg = "款号参数不能全为空。";
                    return res;
                }
                ClientEntity curCustomerClient = Common.TjCommon.GetUser(client);
               
                // An explicit CustomerId in the request wins; otherwise the caller's own customer
                // is used, so one user can view a product on behalf of another customer.
                string customerId = !data.CustomerId.IsEmpty() ? data.CustomerId : curCustomerClient.CustomerId;

                ClientCustomerMainEntity cusou = dataService.GetAccountInfo(customerId);
                if (cusou == null)
                {
                    res.Code = EnumCode.Exception;
                    res.Msg = "客户信息获取失败";
                    return res;
                }
                // An empty key would mean no caching; with UseCache fixed to true, the key is
                // always built below.
                string MCacheCode = "";//缓存Key，空Key就是不缓存
                bool UseCache = true;//是否启用缓存 要不要缓存

                if (UseCache)
                {
                    MCacheCode = "ToolWcfService_ZJDataInfoV2_Product_";
                    // The key carries both the caller's customer and the target customer, so the
                    // same product is cached separately per pairing; with caller C1, target C2 and
                    // ProductId P9 the key is ToolWcfService_ZJDataInfoV2_Product__C1_C2_P9.
                    MCacheCode = MCacheCode + "_" + curCustomerClient.CustomerId + "_" + customerId;
                    // Only the first non-empty identifier, in the order ProductId, GoodsNo,
                    // ProductIntId, goes into the key, matching the precedence the validation
                    // allows.
                    if (!data.ProductId.IsEmpty())
                    {
                        MCacheCode = MCacheCode + "_" + data.ProductId;
                    }
                    else if (!data.GoodsNo.IsEmpty())
                    {
                        MCacheCode = MCacheCode + "_" + data.GoodsNo;
                    }
                    else if(data.ProductIntId != 0)
                    {
                        MCacheCode = MCacheCode + "_" + data.ProductIntId;
                    }

                    var resultValue = redisCache.GetCache<ResProduct>(MCacheCode);
                    // A cached entry whose flash sale has already ended is ignored, so the full
                    // rebuild below runs and overwrites it with current pricing.
                    if (resultValue != null && !(resultValue.FlashSale != null && resultValue.FlashSale.EndDate.ToDate() <= DateTime.Now))
                    {
                        #region 是否收藏
                        // The OpenId from the request is preferred over the caller's UserId as the
                        // owner of the favourites list.
                        string userId = data?.OpenId.IsNotEmpty() == true ? data?.OpenId : curCustomerClient?.UserId;
                        if (userId.IsNotEmpty())
                        {
                            string Key = "ToolWcfService_ZJDataInfoV2_Collect_" + userId;
                            var infoCacheCollect = redisCache.GetCache<List<CustomerCollectionEntity>>(Key);
                            var CustomerCollectionInfo = new List<CustomerCollectionEntity>();
                            // IsCollect is reset before the lookup because the cached view may
                            // hold another user's favourite flag, since the product cache key does
                            // not include the user.
                            resultValue.IsCollect = 0;
                            if (infoCacheCollect != null)
                            {
                                CustomerCollectionInfo = infoCacheCollect;
                            }
                            else
                            {
                                CustomerCollectionInfo = dataService.GetCustomerCollections(userId);
                                // Only a non-empty collection list is cached, so a user with no
                                // favourites hits the data service on every request.
                                if (UseCache && CustomerCollectionInfo.IsNotEmptyList())
                                {
                                    redisCache.WriteCache(CustomerCollectionInfo, Key, DateTime.Now.AddMinutes(DataExpireTime));
                                }
                            }

                            if (CustomerCollectionInfo.IsNotEmptyList() && CustomerCollectionInfo.Where(t => t.ProductId == resultValue.ProductId).ToList().IsNotEmptyList())
                            {
                                resultValue.IsCollect = 1;
                            }
                        }
                        #endregion

                        res.Data = resultValue;
                        if (res.Data.FlashSale!=null)
                        {
                            // LimitSecond is recomputed from EndDate on every hit rather than
                            // taken from the cache; an EndDate ten minutes ahead gives 600.
                            res.Data.FlashSale.LimitSecond = (res.Data.FlashSale.EndDate.ToDate() - DateTime.Now).TotalSeconds.ToInt();
                        }
                        return res;
                    }
                }

                ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                // The Four9ToThree9Mark role flag is fetched once and passed both to the product
                // query and, as a bool, to the converter.
                int FourToThreeMark = zJCommonInfo.GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data.ToInt();

                var product = dataService.GetProductEntity(new ProductSearch
                {
                    CustomerId= curCustomerClient.CustomerId,
                    ProductId = data.ProductId.IsNotEmpty() ? new List<string> { data.ProductId } : null,
                    GoodsNos=data.GoodsNo.IsNotEmpty() ? new List<string>() { data.GoodsNo} : null,
                    ProductIntId =data.ProductIntId.ToString(),
                    Four9ToThree9Mark = FourToThreeMark
                });
                // A null result is reported as NotFound_4001, meaning the product is off the
                // shelf, not as a general exception.
                if (product == null)
                {
                    res.Code = EnumCode.NotFound_4001;
                    res.Msg = "商品已下架。";
                    res.Data = null;
                    return res;
                }
                // These flags are set on the loaded entities just before conversion, so
                // OwnDataConvertV2 sees EnabledMark 1 and PlusMark 2 whatever the stored values
                // are.
                product.EnabledMark = 1;
          
                cusou.PlusMark = 2;

                var GoldPrice = zJCommonInfo.GetBaseGoldPrice().Data;
                #region 是否收藏
                string userId1 = data?.OpenId.IsNotEmpty() == true ? data?.OpenId : curCustomerClient?.UserId;
                string Key1 = "ToolWcfService_ZJDataInfoV2_Collect_" + userId1;
                var infoCacheCollect1 = redisCache.GetCache<List<CustomerCollectionEntity>>(Key1);
                var CustomerCollectionInfo1 = new List<CustomerCollectionEntity>();
                product.IsCollect = 0;
                if (infoCacheCollect1 != null)
                {
                    CustomerCollectionInfo1 = infoCacheCollect1;
                }
                else
                {
                    CustomerCollectionInfo1 = dataService.GetCustomerCollections(data.OpenId.IsEmpty() ? curCustomerClient.UserId : data.OpenId);
                    if (UseCache && CustomerCollectionInfo1.IsNotEmptyList())
                    {
                        // On this path the collection list is cached for LongDataExpireTime, while
                        // the cached-hit path above writes it for DataExpireTime.
                        redisCache.WriteCache(CustomerCollectionInfo1, Key1, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }
                }

                if (CustomerCollectionInfo1.IsNotEmptyList() && CustomerCollectionInfo1.Where(t => t.ProductId == product.ProductId).ToList().IsNotEmptyList())
                {
                    product.IsCollect = 1;
                }
                #endregion

                SearchExpendModel expend = new SearchExpendModel
                {
                    Four9ToThree9Mark = FourToThreeMark.ToBool(),
                };
                var Images = dataService.GetProductImgList(product.ProductId).ToList();

                res.Data = OwnDataConvertV2.ResProduct(product,Images, GoldPrice
                    ,null, cusou, expend);

                #region 闪购

                List<FlashSaleInfo> flashSale = new ActivityInfo(client).GetFlashSaleInfo(new List<string>() { res.Data.ProductId});
                if (flashSale?.Count > 0)
                {
                    // Only the first flash sale is applied; its price replaces SellPrice, the old
                    // price is kept as OriginalPrice, and the gold-weight and other-fee minimums
                    // are zeroed.
                    res.Data.FlashSale= flashSale.FirstOrDefault();
                    res.Data.FlashSale.OriginalPrice = Convert.ToDouble(res.Data.SellPrice);
                    res.Data.SellPrice = res.Data.FlashSale.PriceValue.ToString();
                    res.Data.MinGoldWeight = 0;
                    res.Data.MaxGoldWeight = 0;
                    res.Data.MinSaleOtherFeePrice = 0;
                }
                #endregion
                #region 微商城发货提示时间
                string TipsHtml = @"<span style='font-size:14px;'><span style='color:red'>@Data</span></span>";
                string TipsTemplate = TipsHtml;
                // Both time values read the same ProductTipsTime setting, so the self-operated and
                // other-supplier branches currently produce the same wording.
                string TipsTimeMmonth = Config.GetValue("ProductTipsTime");
                string TipsTime = Config.GetValue("ProductTipsTime");
                // A supplier counts as self-operated when its ScmEnCode is one of the
                // comma-separated SelfScmCodes values.
                var SelfScmCodes = Config.GetValue("SelfScmCodes").Split(',').ToList();//自营供应商
                if (SelfScmCodes.Contains(product.ScmEnCode))
                {
                    TipsHtml = TipsHtml.Replace("@Data",TipsTime+ "前完成付款，预计当天配送!");
                }
                else
                {
                    TipsHtml = TipsHtml.Replace("@Data", TipsTimeMmonth + "前完成付款，预计当天配送!");
                }
                #region 产品周六发货提示
                // On Saturday the tip is rebuilt from the untouched template and promises delivery
                // two days later, on Monday, formatted as MM月dd日.
                if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
                {
                    var date_next_date = DateTime.Now.AddDays(2).ToString("MM月dd日");
                    if (SelfScmCodes.Contains(product.ScmEnCode))
                    {
                        TipsHtml = TipsTemplate.Replace("@Data","现在至明天"+ TipsTime + "前完成付款，预计" + date_next_date + "配送!");
                    }
                    else
                    {
                        TipsHtml = TipsTemplate.Replace("@Data", "现在至明天" + TipsTimeMmonth + "前完成付款，预计" + date_next_date + "配送!");
                    }
                }
                #endregion
                #region 产品周日发货提示
                // DayOfWeek 0 is Sunday; here delivery is promised for the next day, Monday, and
                // self-operated suppliers use TipsTime.
                if ((int)DateTime.Now.DayOfWeek == 0)
                {
                    var date_next_date = DateTime.Now.AddDays(1).ToString("MM月dd日");
                    if (SelfScmCodes.Contains(product.ScmEnCode))
                    {
                        TipsTimeMmonth = TipsTime;
                    }
                    TipsHtml = TipsTemplate.Replace("@Data", TipsTimeMmonth + "前付款并上传凭证截图，预计周一（$" + date_next_date + "）发货！");
                }
                #endregion
                // The tip is built every time but is attached only when the ShowTips setting is
                // true.
                if (Config.GetValue("ShowTips").ToBool())
                {
                    res.Data.TipsHtml = TipsHtml;
                }
                #endregion


                #region 将请求报文保存到数据库中(31请求，为标识不记录日志)
                // Requests from AppId 31 skip both the access log and the message push.
                if (client.AppId != "31")
                {
                    #region 设置当前日志信息记录
                    CustomerApiLogEntity customerApiLogEntity = new CustomerApiLogEntity();
                    try
                    {
                        customerApiLogEntity = new CustomerApiLogEntity()
                        {
                            ApiLogId = Guid.NewGuid().ToString(),
                            Category = 1,
                            ApiCode = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name,
                            CustomerId = curCustomerClient.CustomerId,
                            StoreCustomerId = curCustomerClient.UserId,
                            //当前的真实用户数据
                            WechatId = "",
                            //微信名字
                            WechatNickName = curCustomerClient.Nickname,
                            KeyData = data.ProductId,
                            CreateDate = DateTime.Now,
                        };
                        var t = new CommonNaturalBLL<CustomerApiLogEntity>();
                        t.SaveEntity(customerApiLogEntity, "");
                    }
                    catch (Exception ex)
                    {
                        // A logging failure is written to the request log and swallowed, so it
                        // never fails the product request.
                        LogCommon.GetRequestJson((int)LogSource.微商城, OperationType.Query, "CustomerApiLogEntity_" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), ex.Message ?? "");
                    }
                    #endregion

                    #region 消息推送
                    try
                    {//MarketMsgPushMark=1为推送
                        // A push goes out only when the customer's MarketMsgPushMark role flag is
                        // true; the product id is sent in the OrderId field.
                        bool MarketMsgPushMark = zJCommonInfo.GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "MarketMsgPushMark" }).Data.ToBool();
                        if (customerApiLogEntity != null && MarketMsgPushMark)
                        {
                            new ZJCommonInfo(client).PushMqMsg(new ReqPushMsgModel() { OrderId = data.ProductId }, client, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogCommon.GetRequestJson((int)LogSource.微商城, OperationType.Query, "CustomerApiLogEntity_" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), ex.Message ?? "");
                    }
                    #endregion
                }
                #endregion

                Utils.WriteLog("End\t\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " ");
                res.Msg = "获取成功";
                if (UseCache)
                {
                    // The view is cached only after a full successful build; early returns for
                    // missing customers or products write nothing. TipsHtml and IsCollect are
                    // stored as computed now, but a later cache hit recomputes IsCollect.
                    redisCache.WriteCache(res.Data, MCacheCode, DateTime.Now.AddMinutes(DataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // The original exception is rethrown into Error as a new exception whose message
                // includes the request JSON, so the original stack trace is not passed on.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodInfo.GetCurrentMethod().Name);
            }
            return res;
        }
    }
}
