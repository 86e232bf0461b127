/*
 * Builds the home-page category layout for the calling customer. After the request is verified, it
 * returns a cached response if one has records. Otherwise it totals items per top-level category,
 * splits the categories by sort code into upper-left, upper-right and lower groups, and wraps each
 * non-empty group in a style block. Category totals and the finished response are both cached
 * under one customer-specific key.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智慧门店
    /// </summary>
    public partial class StoreDataV2 : IStoreDataV2
    {
        /// <summary>
        /// redis
        /// </summary>

        /// <summary>
        /// 请求头
        /// </summary>

        #region 智慧门店V2.0


        /// <summary>
        /// 获取首页品类列表-v2.0
        /// </summary>
        /// <returns>返回列表</returns>
        public ResListEntity<List<ResStyleModel>> GetIndexCategoryList()
        { 
            var result = new ResListEntity<List<ResStyleModel>>().Create();
            // A non-zero verification code ends the call at once; the failure is copied into the
            // result, with no timing or cache work.
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                var redisKey = "";
                var useCache = true;
                //获取缓存数据
                var user = TjCommon.GetUser(client);
                // The key joins a prefix, the method name and the customer id. With no user, the
                // id part is empty, so all such callers share one key.
                redisKey = "ToolWcfService_StoreData_" + MethodBase.GetCurrentMethod().Name + "_" + user?.CustomerId;
                if (useCache)
                {
                    var cacheResult = redisCache.GetCache<ResListEntity<List<ResStyleModel>>>(redisKey);
                    // A cached response counts only when it has at least one record; an empty
                    // cached layout falls through and is rebuilt.
                    if (cacheResult != null && cacheResult.RecordCount > 0)
                    {
                        cacheResult.Costtime = CommonHelper.TimerEnd(watch);
                        return cacheResult;
                    }
                }
                // The same key is read again as a raw category list. Totals are recomputed from
                // the data center only when that read gives no items.
                List<ResCategoryData> list = redisCache.GetCache<List<ResCategoryData>>(redisKey);
                if (!list.IsNotEmptyList())
                {
                    list = new List<ResCategoryData>();
                    DataCenter dataCenter = new DataCenter();
                    var lists = dataCenter.GetCategoryModelList().Where(t=>t.ParentId=="0");
                    var productList = dataCenter.GetProductCategoryList(new StoreBaseEntity { CustomerId = user?.CustomerId });

                    foreach (var item in lists)
                    {
                        // Each entry's value is the sum of Nums over product rows with the same
                        // category id, so a category with no products shows 0.
                        ResCategoryData model = new ResCategoryData
                        {
                            CategoryId = item.CategoryId,
                            CategoryName = item.CategoryName,
                            ImageUrl = item.ImageUrl,
                            Sort = item.SortCode.ToInt(),
                            SearchCategoryKey = "CategoryId",
                            CategoryValue = productList.Where(t => t.CategoryId == item.CategoryId).Sum(t => t.Nums).ToInt(),
                            Unit = "件"
                        };
                        list.Add(model);
                    }
                    redisCache.WriteCache(list, redisKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }

                // Sort codes 1, 10 and 20 select the upper-left group, and 40, 50 and 60 select
                // the upper-right group.
                Dictionary<int, int> leftSortDic = new Dictionary<int, int>() { { 1, 1 }, { 10, 2 }, { 20, 2 } };
                Dictionary<int, int> rightSortDic = new Dictionary<int, int>() { { 40, 1 }, { 50, 2 }, { 60, 2 } };

                // Every other sort code goes to the lower group, except the four removed below.
                // For sorts 1, 10, 40, 70 and 90, this list starts as [70, 90] and ends as [70].
                var otherSortList = list.Where(t => !(leftSortDic.Keys.Contains(t.Sort) || rightSortDic.Keys.Contains(t.Sort))).Select(t => t.Sort).ToList();
                // List.Remove drops only the first matching element, so a code shared by two
                // categories still leaves one copy.
                otherSortList.Remove(90);
                otherSortList.Remove(110);
                otherSortList.Remove(150);
                otherSortList.Remove(160);

                List<ResStyleModel> style = new List<ResStyleModel>();

                if (list.IsNotEmptyList())
                {
                    //左上固定
                    var leftlitInfo = ConvertMethod.GetV2CategoryData(list, leftSortDic, null, "Classification");
                    //右上固定
                    var rightlitInfo = ConvertMethod.GetV2CategoryData(list, rightSortDic, null, "Classification");
                    //下方所有
                    var otherlitInfo = ConvertMethod.GetV2CategoryData(list, null, otherSortList, "Classification");

                    // Groups are added in the fixed order upper-left, upper-right, other. An empty
                    // group is skipped rather than sent as an empty block.
                    if (leftlitInfo != null && leftlitInfo.Count() > 0)
                    {
                        style.Add(
                            new ResStyleModel()
                            {
                                StyleName = "UpperLeft",
                                Columns = 3,
                                CategoryList = leftlitInfo
                            });
                    }
                    if (rightlitInfo != null && rightlitInfo.Count() > 0)
                    {
                        style.Add(new ResStyleModel()
                        {
                            StyleName = "UpperRight",
                            Columns = 3,
                            CategoryList = rightlitInfo
                        });
                    }
                    if (otherlitInfo != null && otherlitInfo.Count() > 0)
                    {
                        // The lower block uses one column per entry, so its width grows with the
                        // number of categories.
                        style.Add(new ResStyleModel()
                        {
                            StyleName = "Other",
                            Columns = otherlitInfo.Count(),
                            CategoryList = otherlitInfo
                        });
                    }
                }
                result.Data = style;
                result.RecordCount = style.Count();
                result.Costtime = CommonHelper.TimerEnd(watch);
                // Expiry is now plus DataExpireTime minutes. Later calls return this response
                // while it has records.
                if (useCache)
                {
                    redisCache.WriteCache(result, redisKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                // Any exception turns the result into an error tagged with the method name, and
                // nothing further is cached.
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        #endregion
    }
}
