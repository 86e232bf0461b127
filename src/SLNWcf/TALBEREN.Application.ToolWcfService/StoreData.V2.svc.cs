/*
 * Serves store web-page data: category and special lists for the project home page, product filter
 * conditions and product stock. Most methods start by verifying the caller through
 * VerificationHelp, store the outcome in the shared client field, and return an error result at
 * once if it is not Success. They then time the work with a stopwatch and write the elapsed time
 * into Costtime. Home-page categories come from DataCenter and are cached in Redis at two levels.
 * The condition methods add signing fields to the request before forwarding it to dataService,
 * while the special and stock lists come from ZJDataInfoV2.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using zbs_Client_References;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using Learun.Util.Common;
using ReqWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductListCondition;
using ResWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListCondition;
using ResWinProductListConditionModel = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListConditionModel;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {

        /// <summary>
        /// 项目网页端首页,类型与品类接口
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResCategoryData>> GetIndexCategoryDataList()
        {
            ResEntity<List<ResCategoryData>> result = new ResEntity<List<ResCategoryData>>().Create();
            // client is a field, so the verification result stored here is the one that
            // TjCommon.GetUser and StoreCommon.GetCurrAppId read below.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }

            Stopwatch Stopwatch = CommonHelper.TimerStart();
            try
            {
                var key = "";
                // isRedis starts true so the cached response is tried first; it is cleared only
                // when no category data exists, which keeps a null response out of the cache.
                var isRedis = true;
                var user = TjCommon.GetUser(client);
                // The key is built from the method name, the customer id and the app id, so each
                // customer and app pair has its own cached response; a null user leaves the
                // customer part empty.
                key = string.Format("ToolWcfService_StoreData_{0}_{1}_{2}", MethodBase.GetCurrentMethod().Name, user?.CustomerId, StoreCommon.GetCurrAppId(client));
                if (isRedis)
                {
                    var redisData = redisCache.GetCache<ResEntity<List<ResCategoryData>>>(key);
                    // A cached response with RecordCount 0 counts as a miss and is rebuilt.
                    if (redisData != null && redisData.RecordCount > 0)
                    {
                        redisData.Costtime = CommonHelper.TimerEnd(Stopwatch);
                        return redisData;
                    }
                }

                // Second cache layer holding the unfiltered category list, kept apart from the
                // filtered response and stored with the longer LongDataExpireTime instead of
                // DataExpireTime.
                var dataKey = "ToolWcfService_StoreData_CategoryData_" + user?.CustomerId + "_" + StoreCommon.GetCurrAppId(client);
                var list = redisCache.GetCache<List<ResCategoryData>>(dataKey);
                if (!list.IsNotEmptyList())
                {
                    list = new List<ResCategoryData>();
                    var dataCenter = new DataCenter();
                    // Only top-level categories, those with ParentId "0", are used.
                    var categoryResult = dataCenter.GetCategoryModelList()
                                                   .Where(t => t.ParentId == "0").ToList();
                    var productModelList = dataCenter.GetProductCategoryList(new StoreBaseEntity { CustomerId = user?.CustomerId });
                    var categoryInfo = new ResCategoryData();
                    foreach (var item in categoryResult)
                    {
                        if (!item.IsEmpty() && !item.CategoryId.IsEmpty())
                        {
                            // CategoryValue is the sum of Nums over product rows with the same
                            // CategoryId; for example, rows with Nums 3 and 5 give 8. Categories
                            // whose sum is 0 are dropped later.
                            categoryInfo = new ResCategoryData()
                            {
                                CategoryId = item.CategoryId,
                                CategoryName = item.CategoryName,
                                ImageUrl = item.ImageUrl,
                                Sort = item.SortCode.ToInt(),
                                SearchCategoryKey = "CategoryId",
                                CategoryValue = productModelList.Where(t => t.CategoryId == item.CategoryId).Sum(t => t.Nums).ToInt(), //品类
                                Unit = "件"
                            };

                            list.Add(categoryInfo);
                        }

                    }
                    // The list is written even when it is empty, but an empty cached list fails
                    // IsNotEmptyList on the next call, so it is rebuilt.
                    redisCache.WriteCache(list, dataKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                }

                // Collects every Sort value and then takes out the excluded ones. List.Remove
                // drops only the first match, so a Sort value that appears twice still passes the
                // Contains check below.
                var otherSortList = list.Where(a => a != null).Select(t => t.Sort).ToList();
                otherSortList.Remove(90);
                otherSortList.Remove(110);
                otherSortList.Remove(150);
                otherSortList.Remove(160);
                otherSortList.Remove(14);
                if (list.IsNotEmptyList())
                {
                    // Keeps categories whose Sort survived and whose count is positive, ordered by
                    // ascending Sort; for example, Sort values 14, 20 and 90 leave only the
                    // category with 20.
                    var onlyData = list.Where(t => otherSortList.Contains(t.Sort) && t.CategoryValue > 0).OrderBy(t => t.Sort).ToList();
                    // The filtered list is reshaped by ConvertMethod.GetTempCategoryData using a
                    // fixed version tag.
                    result.Data = ConvertMethod.GetTempCategoryData(onlyData, "v20230522");
                    result.RecordCount = result.Data.Count();
                }
                else
                {
                    isRedis = false;
                    result.Data = null;
                }

                if (isRedis)
                    redisCache.WriteCache(result, key, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
            }
            catch (Exception ex)
            {
                // On an exception the error is recorded and nothing is cached, but Costtime is
                // still set below.
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            result.Costtime = CommonHelper.TimerEnd(Stopwatch);
            return result;
        }
        /// <summary>
        /// 项目网页端首页,类型与品类接口
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResCategoryData>> GetIndexSpecialList()
        {
            var result = new ResEntity<List<ResCategoryData>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch Stopwatch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // Unlike the method above, user is not null-checked here; a null user throws and
                // the catch handles it. The key order is app id, then customer id.
                var key = string.Format("ToolWcfService_StoreData_{0}_{1}_{2}", MethodBase.GetCurrentMethod().Name, StoreCommon.GetCurrAppId(client), user.CustomerId);
                // isRedis is false, so both the cache read and the cache write are skipped,
                // although the key is still built.
                var isRedis = false;
                if (isRedis)
                {
                    var redisData = redisCache.GetCache<ResEntity<List<ResCategoryData>>>(key);
                    if (redisData != null && redisData.RecordCount > 0)
                    {
                        redisData.Costtime = CommonHelper.TimerEnd(Stopwatch);
                        return redisData;
                    }
                }

                // On a non-success result the code and message are copied and the method returns
                // without setting Costtime. On success, the entry named "品类" is picked; if none
                // exists, FirstOrDefault gives null, reading CategoryData throws, and the catch
                // handles it.
                var apiresult = new ZJDataInfoV2(client).GetClassificationList(new StoreBaseEntity(), client);
                if (apiresult.Code != EnumCode.Success)
                {
                    result.Data = null;
                    result.RecordCount = 0;
                    result.Code = apiresult.Code;
                    result.Msg = apiresult.Msg;
                    return result;
                }

                //品类
                var specialList = apiresult.Data.Where(t => t.CategoryName == "品类").FirstOrDefault().CategoryData;
                // Data starts as null, so an empty category list returns null with RecordCount
                // left unchanged.
                result.Data = null;
                if (specialList.IsNotEmptyList())
                {
                    var listCategoryData = ConvertMethod.GetTempCategoryData(specialList, "v20230522", "Classification");
                    result.Data = listCategoryData;
                    result.RecordCount = listCategoryData.Count();
                }
                result.Costtime = CommonHelper.TimerEnd(Stopwatch);
                // Costtime is set before the write, so any cached copy would carry this call's
                // timing.
                if (isRedis) redisCache.WriteCache(result, key, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
            }
            catch (Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        public ResEntity<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data)
        {
            var result = new ResEntity<ResWinProductListCondition>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch Stopwatch = CommonHelper.TimerStart();
            try
            {
                // The cast gives access to the base signing fields, which are written onto the
                // caller's own request object.
                var wcfbaseentity = data as WcfBaseEntity;
                var user = TjCommon.GetUser(client);
                wcfbaseentity.UserId = user.CustomerId;
                wcfbaseentity.Device = 34;
                wcfbaseentity.OnlineMark = user.Token;
                wcfbaseentity.Time = TjCommon.Gettime("0", 6);
                wcfbaseentity.VerId = "1";
                // The signature is computed from Time, Device, UserId, VerId and OnlineMark, so it
                // must come after all five are assigned.
                wcfbaseentity.Sign = ValidateHelper.GetOutSign(wcfbaseentity.Time, wcfbaseentity.Device, wcfbaseentity.UserId, wcfbaseentity.VerId, wcfbaseentity.OnlineMark);
                var apiresult = dataService.ProductListCondition(data);
                result.Data = null;
                // Data is copied only on success, but the code and message are always copied from
                // the downstream result.
                if ((int)apiresult.Code == (int)EnumCode.Success)
                {
                    result.Data = apiresult.Data;
                }
                result.Code = apiresult.Code;
                result.Msg = apiresult.Msg;
                result.Costtime = CommonHelper.TimerEnd(Stopwatch);
            }
            catch (Exception ex)
            {
                // The request is added as JSON to the error message so the failing input can be
                // seen.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 商品可选属性
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResWinProductListConditionModel> ProductListConditionModel2(ReqWinProductListCondition data)
        {
            var result = new ResEntity<ResWinProductListConditionModel>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }

            Stopwatch Stopwatch = CommonHelper.TimerStart();
            try
            {
                // A fresh request is filled from the caller's fields only when data is not null,
                // so a null input still sends a default request and the signing below never
                // changes the caller's object.
                var reqdata = new ReqWinProductListCondition();
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref reqdata);
                }
                var wcfbaseentity = reqdata as WcfBaseEntity;
                var user = TjCommon.GetUser(client);
                wcfbaseentity.UserId = user.CustomerId;
                wcfbaseentity.Device = 34;
                wcfbaseentity.OnlineMark = user.Token;
                wcfbaseentity.Time = TjCommon.Gettime("0", 6);
                wcfbaseentity.VerId = "1";
                wcfbaseentity.Sign = ValidateHelper.GetOutSign(wcfbaseentity.Time, wcfbaseentity.Device, wcfbaseentity.UserId, wcfbaseentity.VerId, wcfbaseentity.OnlineMark);
                var apiresult = dataService.ProductListConditionModel(reqdata);
                result.Data = null;
                if ((int)apiresult.Code == (int)EnumCode.Success)
                {
                    var resdata = apiresult.Data;
                    result.Data = resdata;
                }
                result.Code = apiresult.Code;
                result.Msg = apiresult.Msg;
                result.Costtime = CommonHelper.TimerEnd(Stopwatch);
            }
            catch (Exception ex)
            {
                // Same error handling as ProductListCondition: the request is added as JSON to the
                // message.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        

        /// <summary>
        /// 商品库存
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResProductStockList>> ProductStockListV2(ReqProductStockList data)
        {
            // The stopwatch starts before verification here, but a failed verification returns
            // without setting Costtime.
            var Stopwatch = CommonHelper.TimerStart();
            var result = new ResEntity<List<ResProductStockList>>().Create();
            // An existing client is reused, so verification runs only when the field has not been
            // set yet, unlike the other methods, which always verify again.
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // The whole result comes from ZJDataInfoV2, with no try/catch here, so exceptions from
            // that call are not caught in this method; only Costtime is overwritten.
            result = new ZJDataInfoV2(client).ProductStockListV2(data);
            result.Costtime = CommonHelper.TimerEnd(Stopwatch);
            return result;
        }
    }
}
