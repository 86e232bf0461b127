/*
 * Builds the store home page's "new arrivals" sections for the calling customer. It verifies the
 * caller, loads the classification data, and splits the 品类 category entries into three groups:
 * general gold, 18K and PT950. For each non-empty group it starts a task that queries the product
 * list, widening or paging the query until enough products come back. Each task adds at most one
 * section to a shared list under a lock, and the method waits for all tasks before sorting the
 * sections by SortCode. A Redis read and write keyed per app and customer happens only when
 * useRedisCache is true, and failures are reported through the response's Code and Msg or through
 * res.Error.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolEntity.Common;
using Pagination = TALBEREN.Application.ToolEntity.Common.Pagination;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智慧门店
    /// </summary>
    public partial class StoreDataV2 : IStoreDataV2
    {

        #region 获取指定分类数据

        /// <summary>
        /// 获取指定分类数据
        /// </summary>
        /// <returns></returns>
        public ResListEntity<List<ResProductGenusModel>> GetIndexGenusList()
        {
            var res = new ResListEntity<List<ResProductGenusModel>>();
            // Verification stores its result in the instance field client, which the product tasks
            // below also capture, so it must run first. A non-success code is copied into the
            // response and nothing else runs.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            // The timer starts after verification, so Costtime covers only the cache lookup, the
            // classification load and the product queries.
            var timer = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                string CacheKey = "";
                bool useRedisCache = false;
                // The key combines the method name, the current app id and the customer id, so
                // each customer of each app gets its own cached section list.
                CacheKey = string.Format("ToolWcfService_StoreData_{0}_{1}_{2}",
                      MethodBase.GetCurrentMethod().Name,
                      StoreCommon.GetCurrAppId(client),
                      user.CustomerId);
                // The cache is read only while useRedisCache is true. A cached entry with zero
                // records is treated as a miss and rebuilt.
                if (useRedisCache)
                {
                    var reacheList = redisCache.GetCache<ResListEntity<List<ResProductGenusModel>>>(CacheKey);
                    if (reacheList != null && reacheList.RecordCount > 0)
                    {
                        // Costtime is overwritten with the time spent on this call, not the time
                        // stored with the cached copy.
                        reacheList.Costtime = CommonHelper.TimerEnd(timer);
                        return reacheList;
                    }
                }
                // The classification list is requested with an empty StoreBaseEntity. If it fails,
                // its Code and Msg are passed back with no data.
                var indexData = new ZJDataInfoV2(client).GetClassificationList(new StoreBaseEntity(), client);
                if (indexData.Code != EnumCode.成功)
                {
                    res.Data = null;
                    res.RecordCount = 0;
                    res.Code = indexData.Code;
                    res.Msg = indexData.Msg;
                    return res;
                }

                var resProductGenus = new List<ResProductGenusModel>();
                // The lookup expects an entry named 品类. Without one, FirstOrDefault yields null,
                // the CategoryData access throws, and the catch below reports the error.
                var categoryData = indexData.Data.Where(t => t.CategoryName == "品类").FirstOrDefault().CategoryData;
                // Data stays null when the 品类 entry has no category data, so the call still
                // returns the classification's success without sections.
                res.Data = null;

                if (categoryData != null && categoryData.Count() > 0)
                {
                    var CategoryId18k = EnumGoldType.GoldTypeId18K;
                    var CategoryIdPlatinum = EnumClassification.PT950;
                    var categoryDatas18K = categoryData.Where(t => t.CategoryId == CategoryId18k).ToList();
                    var categoryDatasPlatinum = categoryData.Where(t => t.CategoryId == CategoryIdPlatinum).ToList();
                    var ignoreCategoryIds = new List<string>() { CategoryId18k, CategoryIdPlatinum };
                    // The general gold group is everything except the 18K and PT950 ids and any
                    // entry searched by TagItemId. For example, with ids {18K, PT950, A, B} where
                    // B uses TagItemId, only A remains.
                    var categoryDatasGold = categoryData.Where(t => !ignoreCategoryIds.Contains(t.CategoryId) && t.SearchCategoryKey != "TagItemId").ToList();
                    // Each non-empty group gets its own task, so up to three product queries run
                    // in parallel.
                    var taskList = new List<Task>();
                    if (categoryDatasGold.IsNotEmptyList())
                    {
                        var task1 = new Task(() =>
                        {
                            var tempCategoryDatas = new List<ResCategoryData>();
                            ConvertMethod.GetTempCategoryData(categoryDatasGold, out tempCategoryDatas);
                            // Tasks are built with new Task and started explicitly. Each keeps its
                            // own Pagination object, so changing Rows or Page affects only that
                            // task's queries.
                            int productCount = 0; Pagination pagination = new Pagination() { Page = 1, Rows = 50, Sidx = "CreateDate", Sord = "Desc" };
                            var loopCount = 3;
                            // The loop makes at most three attempts and stops as soon as a section
                            // has been added, because productCount is then at least 6.
                            while (productCount < 6 && loopCount > 0)
                            {
                                loopCount--;
                                // Only entries whose SearchCategoryKey is GoldTypeItemId become
                                // search ids, even though the group may hold other keys.
                                var goldList = new ZJDataInfoV2(client).ProductList(new ReqProductList() { UserId = user.UserId, ProductSearch = new ProductSearch() { GoldTypeItemId = categoryDatasGold.Where(t => t.SearchCategoryKey == "GoldTypeItemId").Select(t => t.CategoryId).ToList(), Platform = (int)EnumPlaform.优购平台 }, Pagination = pagination });
                                if (goldList.Data.Count() >= 6)
                                {
                                    productCount = goldList.Data.Count();
                                    // resProductGenus is shared by all three tasks, and List is
                                    // not thread-safe, so every Add is done under this lock.
                                    lock (resProductGenus)
                                    {
                                        // Only the first six products are kept, matching the
                                        // 3-column by 2-row layout.
                                        resProductGenus.Add(new ResProductGenusModel()
                                        {
                                            GenusName = "黄金上新",
                                            SearchCategoryKey = "GoldTypeItemId",
                                            SearchIds = categoryDatasGold.Where(t => t.SearchCategoryKey == "GoldTypeItemId").Select(t => t.CategoryId).ToList(),
                                            CategoryList = tempCategoryDatas,
                                            SortCode = 1,
                                            Columns = 3,
                                            Rows = 2,
                                            RollingDirection = 2,
                                            ProductList = goldList.Data.Take(6).ToList()
                                        });
                                    }
                                }
                                else if (goldList.Data.Count() > 0)
                                {
                                    // Too few but some results widen the page size. For example, 3
                                    // items at Rows 50 leads to a retry at Rows 70; if that
                                    // returns 7, the section is added with the first 6.
                                    pagination.Rows += 20;
                                }
                                else
                                {
                                    // An empty result moves to the next page with the same Rows.
                                    // After three attempts without enough products, this group
                                    // adds no section.
                                    pagination.Page += 1;
                                }
                            }
                        });
                        task1.Start();
                        taskList.Add(task1);
                    }
                    if (categoryDatas18K.IsNotEmptyList())
                    {
                        var task2 = new Task(() =>
                        {
                            var tempCategoryDatas = new List<ResCategoryData>();
                            ConvertMethod.GetTempCategoryData(categoryDatas18K, out tempCategoryDatas);
                            int productCount = 0;
                            var loopCount = 3;
                            Pagination pagination = new Pagination() { Page = 1, Rows = 20, Sidx = "CreateDate", Sord = "Desc" };
                            // This task needs only 4 products and starts at 20 rows. With Rows 20
                            // returning 2 items, the next try uses 40 and then 60.
                            while (productCount < 4 && loopCount > 0)
                            {
                                loopCount--;
                                // The 18K group searches by its single gold type id rather than by
                                // the collected category ids.
                                var goldList = new ZJDataInfoV2(client).ProductList(new ReqProductList() { UserId = user.UserId, ProductSearch = new ProductSearch() { GoldTypeItemId = new List<string> { CategoryId18k }, Platform = (int)EnumPlaform.优购平台 }, Pagination = pagination });
                                if (goldList.Data.Count() >= 4)
                                {
                                    productCount = goldList.Data.Count();
                                    lock (resProductGenus)
                                    {
                                        resProductGenus.Add(new ResProductGenusModel()
                                        {
                                            GenusName = "彩金上新",
                                            SearchCategoryKey = "GoldTypeItemId",
                                            SearchIds = new List<string> { CategoryId18k },
                                            SortCode = 2,
                                            Columns = 4,
                                            Rows = 1,
                                            RollingDirection = 1,
                                            ProductList = goldList.Data
                                        });
                                    }
                                }
                                else if (goldList.Data.Count() > 0)
                                {
                                    pagination.Rows += 20;
                                }
                                else
                                {
                                    pagination.Page += 1;
                                }
                            }
                        });
                        task2.Start();
                        taskList.Add(task2);
                    }
                    if (categoryDatasPlatinum.IsNotEmptyList())
                    {
                        var task3 = new Task(() =>
                        {
                            var tempCategoryDatas = new List<ResCategoryData>();
                            ConvertMethod.GetTempCategoryData(categoryDatasPlatinum, out tempCategoryDatas);
                            int productCount = 0;
                            var loopCount = 3;
                            Pagination pagination = new Pagination() { Page = 1, Rows = 20, Sidx = "CreateDate", Sord = "Desc" };
                            while (productCount < 4 && loopCount > 0)
                            {
                                loopCount--;
                                // Platinum is searched by ClassificationId rather than
                                // GoldTypeItemId, which matches the SearchCategoryKey recorded for
                                // this section.
                                var goldList = new ZJDataInfoV2(client).ProductList(new ReqProductList() { UserId = user.UserId, ProductSearch = new ProductSearch() { ClassificationId = new List<string> { CategoryIdPlatinum }, Platform = (int)EnumPlaform.优购平台 }, Pagination = pagination });
                                if (goldList.Data.Count() >= 4)
                                {
                                    productCount = goldList.Data.Count();
                                    lock (resProductGenus)
                                    {
                                        resProductGenus.Add(new ResProductGenusModel()
                                        {
                                            GenusName = "铂金上新",
                                            SearchCategoryKey = "ClassificationId",
                                            SearchIds = new List<string> { CategoryIdPlatinum },
                                            SortCode = 3,
                                            Columns = 4,
                                            Rows = 1,
                                            RollingDirection = 1,
                                            ProductList = goldList.Data
                                        });
                                    }
                                }
                                else if (goldList.Data.Count() > 0)
                                {
                                    pagination.Rows += 20;
                                }
                                else
                                {
                                    pagination.Page += 1;
                                }
                            }
                        });
                        task3.Start();
                        taskList.Add(task3);
                    }
                    // All tasks are waited on before the list is read. A task exception surfaces
                    // here as an AggregateException and is handled by the catch below.
                    Task.WaitAll(taskList.ToArray());
                    // The tasks finish in any order, so sorting by SortCode restores the fixed
                    // order: gold 1, 18K 2, platinum 3.
                    res.Data = resProductGenus.OrderBy(t => t.SortCode).ToList();
                    res.RecordCount = resProductGenus.Count();
                }
                res.Costtime = CommonHelper.TimerEnd(timer);
                if (useRedisCache)
                {
                    // The expiry is the DataExpireTime configuration value in minutes, added to
                    // the current local time.
                    redisCache.WriteCache(res, CacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a product task, is turned into an error
                // response tagged with this method's name instead of being thrown to the caller.
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        #endregion

    }
}
