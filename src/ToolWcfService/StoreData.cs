/*
 * Serves the store home page and product endpoints of the IStoreData service. Each method checks
 * the caller through VerificationHelp, times itself with a Stopwatch and reports the elapsed time
 * in Costtime. The instance fields client, redisCache and dataService are shared by all methods.
 * Some methods always re-verify and overwrite client, while others verify only when client is
 * still null and otherwise reuse it. The home category list is cached in Redis at two levels; the
 * product and condition calls either delegate to ZJDataInfo or send a signed request to
 * dataService.
 */
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Diagnostics;
using System.Linq;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity;
using Learun.Util.Operat;
using System.Reflection;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;
using evrador_Client_References.ICyteVexDataApiServiceReference;
using ReqWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductListCondition;
using ResWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListCondition;
using ResWinProductListConditionModel = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListConditionModel;
namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {
        #region 首页数据
        /// <summary>
        /// Builds the home page category list for the current customer and app. It first looks in a
        /// response cache, then in a longer-lived cache of raw category totals, and only rebuilds
        /// those totals from DataCenter when both miss.
        /// </summary>
        public ResEntity<List<ResCategoryData>> GetIndexCategoryDataList()
        {
            ResEntity<List<ResCategoryData>> res = new ResEntity<List<ResCategoryData>>().Create();
            // Overwrites the shared client field, so later methods on this instance that only
            // verify when client is null will reuse this result.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                string semaphoreKey = "";
                bool hasRedisSemaphore = true;
                var user = TjCommon.GetUser(client);
                // The response cache key combines the method name, the customer id and the app id,
                // so each customer and app pair gets its own cached response; a null user gives an
                // empty customer segment.
                semaphoreKey = $"ToolWcfService_StoreData_{MethodBase.GetCurrentMethod().Name}_{user?.CustomerId}_{Common.StoreCommon.GetCurrAppId(client)}";
                if (hasRedisSemaphore)
                {
                    ResEntity<List<ResCategoryData>> getRes = redisCache.GetCache<ResEntity<List<ResCategoryData>>>(semaphoreKey);
                    // A cached response with RecordCount 0 is treated as a miss, so an empty index
                    // list is rebuilt on every call rather than served from the cache.
                    if (getRes != null && getRes.RecordCount > 0)
                    {
                        getRes.Costtime = CommonHelper.TimerEnd(stopwatch);
                        return getRes;
                    }
                }
                //------------ 获取缓存 --------------
                string cacheKey = $"ToolWcfService_StoreData_CategoryData_{user?.CustomerId}_{Common.StoreCommon.GetCurrAppId(client)}";
                // The second cache layer holds every top-level category with its item count,
                // before any sort or count filtering is applied.
                var cacheInfo = redisCache.GetCache<List<ResCategoryData>>(cacheKey);
                if (!cacheInfo.IsNotEmptyList())
                {
                    cacheInfo = new List<ResCategoryData>();
                    var dataCenter = new DataCenter();
                    // ParentId "0" marks root categories, so only top-level categories reach the
                    // home page.
                    var categoryList = dataCenter.GetCategoryModelList().Where(t => t.ParentId == "0").ToList();
                    var productCategorysList = dataCenter.GetProductCategoryList(new StoreBaseEntity() { CustomerId = user?.CustomerId });
                    #region 品类统计开始
                    ResCategoryData temp = new ResCategoryData();
                    foreach (var item in categoryList)
                    {
                        if (!item.IsEmpty() && !item.CategoryId.IsEmpty())
                        {
                            // CategoryValue totals Nums over all of the customer's
                            // product-category rows with the same CategoryId; for example, rows
                            // with Nums 3 and 5 give 8. A category with no rows gets 0.
                            temp = new ResCategoryData()
                            {
                                CategoryId = item.CategoryId,
                                CategoryName = item.CategoryName,
                                ImageUrl = item.ImageUrl,
                                Sort = item.SortCode.ToInt(),
                                SearchCategoryKey = "CategoryId",
                                CategoryValue = productCategorysList.Where(t => t.CategoryId == item.CategoryId).Sum(t => t.Nums).ToInt(),
                                Unit = "件"
                            };
                            cacheInfo.Add(temp);
                        }
                    }
                    #endregion
                    // The raw totals live for LongDataExpireTime minutes, read from config, which
                    // is separate from the DataExpireTime used for the finished response.
                    redisCache.WriteCache(cacheInfo, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                }
                var sortList = cacheInfo.Where(a => a != null).Select(t => t.Sort)?.ToList();
                // otherSortList refers to the same list object as sortList, not a copy, so the
                // removals below change both.
                var otherSortList = sortList;
                // List.Remove drops only the first matching entry for each value, and it does
                // nothing when the value is absent.
                otherSortList.Remove(90); otherSortList.Remove(110); otherSortList.Remove(150); otherSortList.Remove(160); otherSortList.Remove(14);
                if (cacheInfo.IsNotEmptyList())
                {
                    // A category is kept only if its Sort is still in the list and its count is
                    // positive. For example, one with Sort 90 is excluded, and one with Sort 20
                    // and CategoryValue 0 is also excluded. The rest are ordered by Sort before
                    // conversion.
                    var indexData = cacheInfo.Where(t => otherSortList.Contains(t.Sort) && t.CategoryValue > 0).OrderBy(t => t.Sort).ToList();
                    res.Data = ConvertMethod.GetTempCategoryData(indexData, "v20230522");
                    res.RecordCount = res.Data.Count();
                }
                else
                {
                    // With no category data at all, the flag is cleared so that a null result is
                    // never written to the response cache.
                    hasRedisSemaphore = false;
                    res.Data = null;
                }

                // Runs only when the try body completes. After an exception the catch runs
                // instead, so error results are not cached.
                if (hasRedisSemaphore)
                {
                    redisCache.WriteCache(res, semaphoreKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        /// <summary>
        /// Returns the "品类" entry of the classification list from ZJDataInfo, converted for
        /// display.
        /// </summary>
        public ResEntity<List<ResCategoryData>> GetIndexSpecialList()
        {
            ResEntity<List<ResCategoryData>> res = new ResEntity<List<ResCategoryData>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                string semaphoreKey = "";
                // With this flag false, both the cache read and the cache write are skipped, so
                // every call queries ZJDataInfo directly and semaphoreKey is not used.
                bool hasRedisSemaphore = false;
                semaphoreKey = $"ToolWcfService_StoreData_{MethodBase.GetCurrentMethod().Name}_{ Common.StoreCommon.GetCurrAppId(client)}_{user.CustomerId}";
                if (hasRedisSemaphore)
                {
                    ResEntity<List<ResCategoryData>> getRes = redisCache.GetCache<ResEntity<List<ResCategoryData>>>(semaphoreKey);
                    if (getRes != null && getRes.RecordCount > 0)
                    {
                        getRes.Costtime = CommonHelper.TimerEnd(stopwatch);
                        return getRes;
                    }
                }
                ZJDataInfo zJDataInfo2 = new ZJDataInfo(client);
                var tempList = zJDataInfo2.GetClassificationList(new StoreBaseEntity(), client);
                // When the classification call fails, its code and message are passed through with
                // null data and no further processing.
                if (tempList.Code != EnumCode.Success)
                {
                    res.Data = null;
                    res.RecordCount = 0;
                    res.Code = tempList.Code;
                    res.Msg = tempList.Msg;
                    return res;
                }

                // Takes the CategoryData of the first classification group whose name is exactly
                // "品类".
                var indexData = tempList.Data.Where(t => t.CategoryName == "品类").FirstOrDefault().CategoryData;

                res.Data = null;

                if (indexData.IsNotEmptyList())
                {
                    // An empty or null group leaves Data null and RecordCount at its initial
                    // value.
                    var tempcategoryData = ConvertMethod.GetTempCategoryData(indexData, "v20230522", "Classification");
                    res.Data = tempcategoryData;
                    res.RecordCount = tempcategoryData.Count();
                }
                res.Costtime = CommonHelper.TimerEnd(stopwatch);
                if (hasRedisSemaphore)
                {
                    redisCache.WriteCache(res, semaphoreKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion
        /// <summary>
        /// Delegates product list queries to ZJDataInfo. When the InteIsLog config value is true,
        /// it first writes the request as JSON to the log.
        /// </summary>
        public ResListEntity<List<ResProductList>> ProductList(ReqProductList data)
        {
            Stopwatch stopwatch = CommonHelper.TimerStart();
            if (Config.GetValue("InteIsLog").ToBool())
            {
                Utils.WriteLog("INFO", "ProductList", data.ToJson());
            }
            ResListEntity<List<ResProductList>> res = new ResListEntity<List<ResProductList>>().Create();
            // Verification runs only when the shared client field is still null; otherwise the
            // client stored by an earlier call on this instance is reused.
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }

            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            ZJDataInfo zJDataInfo = new ZJDataInfo(client);
            // The result from ZJDataInfo replaces the response object created above, so only
            // Costtime is added here.
            res = zJDataInfo.ProductList(data);
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        /// <summary>
        /// Same verify-then-delegate pattern as ProductList, without request logging, for the paged
        /// stock list.
        /// </summary>
        public ResListEntity<List<ResProductStockList>> ProductStockList(ReqProductStockList data)
        {
            Stopwatch stopwatch = CommonHelper.TimerStart();
            ResListEntity<List<ResProductStockList>> res = new ResListEntity<List<ResProductStockList>>().Create();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }

            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            ZJDataInfo zJDataInfo = new ZJDataInfo(client);
            res = zJDataInfo.ProductStockList(data);
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        /// <summary>
        /// Like ProductStockList, but returns a plain ResEntity from ZJDataInfo.ProductStockListV2.
        /// </summary>
        public ResEntity<List<ResProductStockList>> ProductStockListV2(ReqProductStockList data)
        {
            Stopwatch stopwatch = CommonHelper.TimerStart();
            ResEntity<List<ResProductStockList>> res = new ResEntity<List<ResProductStockList>>().Create();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }

            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            ZJDataInfo zJDataInfo = new ZJDataInfo(client);
            res = zJDataInfo.ProductStockListV2(data);
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        /// <summary>
        /// Fetches a single product's details through ZJDataInfo using the same reuse-or-verify
        /// rule for client.
        /// </summary>
        public ResEntity<ResProduct> Product(ReqStoreProduct data)
        {
            Stopwatch stopwatch = CommonHelper.TimerStart();
            ResEntity<ResProduct> res = new ResEntity<ResProduct>().Create();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }

            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            ZJDataInfo zJDataInfo = new ZJDataInfo(client);
            res = zJDataInfo.Product(data);
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        #region 条件
        /// <summary>
        /// 获取商品列表条件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data)
        {
            // Forwards the caller's condition request to dataService after adding the user
            // identity and a signature, and returns the internal condition structure.
            ResEntity<ResWinProductListCondition> res = new ResEntity<ResWinProductListCondition>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // reqData is the caller's own object, so the identity fields set below are also
                // written onto the request that was passed in.
                ReqWinProductListCondition reqData = data;
                var user = TjCommon.GetUser(client);
                reqData.UserId = user.CustomerId;
                reqData.Device = 34;
                reqData.OnlineMark = user.Token;
                reqData.Time = TjCommon.Gettime();
                reqData.VerId = "1";
                // The signature is computed from Time, Device, UserId, VerId and OnlineMark, so it
                // must come after all five are set; changing any of them afterwards would leave
                // Sign stale.
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);

                var tempData = dataService.ProductListCondition(reqData);
                res.Data = null;
                // Data is copied only on success, while Code and Msg are always passed through so
                // that the caller sees the remote failure reason.
                if (tempData.Code == evrador_Client_References.ICyteVexDataApiServiceReference.Code.Success)
                {
                    res.Data = tempData.Data;
                }
                res.Code = tempData.Code;
                res.Msg = tempData.Msg;

                res.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                // The error message carries the serialized request, which helps reproduce the
                // failing condition query.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }
        /// <summary>
        /// 获取商品列表条件（返回外部结构）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResWinProductListConditionModel> ProductListConditionModel2(ReqWinProductListCondition data)
        {
            // Same signed call as ProductListCondition, but it returns the external model. It
            // builds a fresh request, so the caller's object is not modified.
            ResEntity<ResWinProductListConditionModel> res = new ResEntity<ResWinProductListConditionModel>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                ReqWinProductListCondition reqData = new ReqWinProductListCondition();
                // A null request is allowed; the mapped copy then carries only the identity and
                // signature fields set below.
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref reqData);
                }
                var user = TjCommon.GetUser(client);
                reqData.UserId = user.CustomerId;
                reqData.Device = 34;
                reqData.OnlineMark = user.Token;
                reqData.Time = TjCommon.Gettime();
                reqData.VerId = "1";
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);

                var tempData = dataService.ProductListConditionModel(reqData);
                res.Data = null;
                if (tempData.Code == evrador_Client_References.ICyteVexDataApiServiceReference.Code.Success)
                {
                    var tempRet = tempData.Data;
                    res.Data = tempRet;
                }
                res.Code = tempData.Code;
                res.Msg = tempData.Msg;

                res.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }
        /// <summary>
        /// 获取商品列表条件_格式化（迅猛款）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResProductListConditionModel> ProductListConditionModel(ReqProductListCondition data)
        {
            // Fills in the customer id from the verified client, then delegates to
            // ZJDataInfo.GetProductConditionModelV2 for the formatted condition model.
            Stopwatch stopwatch = CommonHelper.TimerStart();
            ResEntity<ResProductListConditionModel> res = new ResEntity<ResProductListConditionModel>().Create();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }

            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            // Overwrites any CustomerId the caller supplied, so conditions are always built for
            // the verified customer.
            data.CustomerId = client.Data.CustomerId;
            ZJDataInfo zJDataInfo = new ZJDataInfo(client);
            res = zJDataInfo.GetProductConditionModelV2(data);
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        #endregion
    }
}
