/*
 * Builds the home-page genus list for the verified caller: it loads the classification list, picks
 * the entry named 品类, and splits that entry's categories into three groups: 18K, PT950, and the
 * remaining gold types. Each non-empty group gets its own task. The task pages through ProductList
 * for the newest products and, once enough come back, adds one ResProductGenusModel to a shared
 * list under a lock. The method waits for every started task, orders the groups by SortCode and
 * records the elapsed time in Costtime. A Redis read and write wrap the work, gated by the IsRedis
 * flag and keyed per app and customer.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Pagination = TALBEREN.Application.ToolEntity.Common.Pagination;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {
        #region 获取品类列表

        /// <summary>
        /// Returns one entry for each product group that found enough products, so a group never
        /// appears empty. RecordCount counts groups, not products. Any exception, including one
        /// rethrown from a task by WaitAll, becomes an error result through the catch.
        /// </summary>
        public ResListEntity<List<ResProductGenusModel>> GetIndexGenusList()
        {
            ResListEntity<List<ResProductGenusModel>> resultListEntity = new ResListEntity<List<ResProductGenusModel>>();
            // The verification result is stored in the shared client field, which later calls and
            // the task closures read. A non-zero Code returns that error at once, without timing.
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                resultListEntity.Error(client);
                return resultListEntity;
            }
            // The timer starts after verification, so Costtime covers only the cache check, the
            // lookup and the product queries.
            var tempTs = Learun.Util.CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                string redisKey = "";
                Boolean IsRedis = false;
                // The key combines namespace, class, method name, the current app id and the
                // customer id, so each customer of each app has its own cached copy.
                redisKey = $"{nameof(ToolWcfService)}_{nameof(StoreData)}_{System.Reflection.MethodBase.GetCurrentMethod().Name}_{Common.StoreCommon.GetCurrAppId(client)}_{user.CustomerId}";
                if (IsRedis)
                {
                    var data = redisCache.GetCache<ResListEntity<List<ResProductGenusModel>>>(redisKey);
                    // A cached result counts as a hit only when it holds at least one group; an
                    // empty cached list falls through to a fresh query. On a hit only Costtime is
                    // refreshed before returning.
                    if (data != null && data.RecordCount > 0)
                    {
                        data.Costtime = Learun.Util.CommonHelper.TimerEnd(tempTs);
                        return data;
                    }
                }
                //介质品类集合
                var resCategoryDataResult = new ZJDataInfo(client).GetClassificationList(new StoreBaseEntity(), client);
                // A failed classification lookup is passed through with its Code and Msg and null
                // Data.
                if (resCategoryDataResult.Code != 0)
                {
                    resultListEntity.Data = null;
                    resultListEntity.RecordCount = 0;
                    resultListEntity.Code = resCategoryDataResult.Code;
                    resultListEntity.Msg = resCategoryDataResult.Msg;
                    return resultListEntity;
                }

                var resProductGenus = new List<ResProductGenusModel>();
                // Takes the first classification named 品类. If none exists, FirstOrDefault yields
                // null, the member access throws, and the catch reports the error.
                var tagIdData = resCategoryDataResult.Data.Where(t => t.CategoryName == "品类").FirstOrDefault().CategoryData;
                // Data stays null when the 品类 entry has no categories. In that case no task runs
                // and RecordCount keeps its constructed value.
                resultListEntity.Data = null;
                if (tagIdData != null && tagIdData.Count() > 0)
                {
                    var CategoryId18k = EnumGoldType.GoldTypeId18K;
                    var CategoryIdPlatinum = EnumClassification.PT950;
                    // The 18K and PT950 entries are matched by exact CategoryId, and each feeds
                    // its own group and task.
                    var categoryDatas18K = tagIdData.Where(t => t.CategoryId == CategoryId18k).ToList();
                    var categoryDatasPlatinum = tagIdData.Where(t => t.CategoryId == CategoryIdPlatinum).ToList();
                    //忽略的分类Ids
                    var ignoreCategoryIds = new List<string>
                        {
                            CategoryId18k,
                            CategoryIdPlatinum
                        };

                    // The gold group is every other category except those keyed TagItemId. Its
                    // query below further keeps only entries whose key is GoldTypeItemId.
                    var categoryDatasGold = tagIdData.Where(t => !ignoreCategoryIds.Contains(t.CategoryId) && t.SearchCategoryKey != "TagItemId")?.ToList();
                    var taskList = new List<Task>();
                    if (categoryDatasGold.IsNotEmptyList())
                    {
                        //查询包括时下的介质分类
                        Task taskGold = new Task(() =>
                        {
                            var spliceDatascategoryDatasGold = new List<ResCategoryData>();
                            // Builds the category list attached to the gold group. Each task
                            // builds its own list, so these out lists are not shared between
                            // threads.
                            ConvertMethod.GetTempCategoryData(categoryDatasGold, out spliceDatascategoryDatasGold);

                            // The paging object is reused across attempts and mutated in place, so
                            // each retry sends the widened or advanced page.
                            var paging = new Pagination
                            {
                                Page = 1,
                                Rows = 50,
                                Sidx = "CreateDate",
                                Sord = "Desc"
                            };
                            // The loop makes at most three queries, counted down by forNum. On
                            // success tryNum takes the result count, which is at least 6 and ends
                            // the loop. Example: a 50-row page returning 3 products widens to 70
                            // rows; 5 products widens it to 90; another 5 ends the loop with
                            // forNum at 0 and no gold group added.
                            int tryNum = 0;
                            int forNum = 3;
                            while (tryNum < 6 && forNum > 0)
                            {
                                forNum--;
                                var productProductResult = new ZJDataInfo(client).ProductList(new ReqProductList
                                {
                                    UserId = user.UserId,
                                    ProductSearch = new ProductSearch
                                    {
                                        GoldTypeItemId = categoryDatasGold.Where(t => t.SearchCategoryKey == "GoldTypeItemId").Select(t => t.CategoryId).ToList(),
                                        Platform = 1,
                                    },
                                    Pagination = paging
                                });

                                if (productProductResult.Data.Count() >= 6)
                                {
                                    tryNum = productProductResult.Data.Count();
                                    // resProductGenus is shared by up to three concurrent tasks,
                                    // and List<T>.Add is not thread-safe, hence the lock around
                                    // each Add.
                                    lock (resProductGenus)
                                    {
                                        // Exactly six products are kept, matching the 3 columns by
                                        // 2 rows layout set below.
                                        resProductGenus.Add(new ResProductGenusModel
                                        {
                                            GenusName = "黄金上新",
                                            SearchCategoryKey = "GoldTypeItemId",
                                            SearchIds = categoryDatasGold.Where(t => t.SearchCategoryKey == "GoldTypeItemId").Select(t => t.CategoryId).ToList(),
                                            CategoryList = spliceDatascategoryDatasGold,
                                            SortCode = 1,
                                            Columns = 3,
                                            Rows = 2,
                                            RollingDirection = 2,
                                            ProductList = productProductResult.Data.Take(6).ToList(),
                                        });
                                    }
                                }
                                else if (productProductResult.Data.Count() > 0)
                                {
                                    // Some products but fewer than 6: the same page is requested
                                    // again with 20 more rows.
                                    paging.Rows += 20;
                                }
                                else
                                {
                                    // No products on this page: the next page is requested with
                                    // the same size.
                                    paging.Page += 1;
                                }
                            }
                        });
                        // Each task is started as soon as it is built, so the groups query in
                        // parallel.
                        taskGold.Start();
                        taskList.Add(taskGold);
                    }


                    if (categoryDatas18K.IsNotEmptyList())
                    {
                        Task task18K = new Task(() =>
                        {
                            var spliceDatascategoryDatas18K = new List<ResCategoryData>();
                            ConvertMethod.GetTempCategoryData(categoryDatas18K, out spliceDatascategoryDatas18K);
                            // The same retry scheme as the gold task, but with a threshold of 4
                            // and a 20-row first page, filtered only by the 18K id.
                            int tryNum = 0;
                            int forNum = 3;
                            var paging = new Pagination
                            {
                                Page = 1,
                                Rows = 20,
                                Sidx = "CreateDate",
                                Sord = "Desc"
                            };
                            while (tryNum < 4 && forNum > 0)
                            {
                                forNum--;
                                var productProductResult = new ZJDataInfo(client).ProductList(new ReqProductList
                                {
                                    UserId = user.UserId,
                                    ProductSearch = new ProductSearch
                                    {
                                        GoldTypeItemId = new List<string> { CategoryId18k },
                                        Platform = 1,
                                    },
                                
                                    Pagination = paging
                                });

                                if (productProductResult.Data.Count() >= 4)
                                {
                                    tryNum = productProductResult.Data.Count();
                                    lock (resProductGenus)
                                    {
                                        // Unlike the gold group, all returned products are kept,
                                        // so this list can hold more than the four cells of the
                                        // 4-column single-row layout.
                                        resProductGenus.Add(new ResProductGenusModel
                                        {
                                            GenusName = "彩金上新",
                                            SearchCategoryKey = "GoldTypeItemId",
                                            SearchIds = new List<string> { CategoryId18k },
                                            SortCode = 2,
                                            Columns = 4,
                                            Rows = 1,
                                            RollingDirection = 1,
                                            ProductList = productProductResult.Data,
                                        });
                                    }
                                }
                                else if (productProductResult.Data.Count() > 0)
                                {
                                    paging.Rows += 20;
                                }
                                else
                                {
                                    paging.Page += 1;
                                }
                            }
                        });
                        task18K.Start();
                        taskList.Add(task18K);
                    }

                    if (categoryDatasPlatinum.IsNotEmptyList())
                    {
                        Task taskPlatinum = new Task(() =>
                        {
                            var spliceDatascategoryDatasPlatinum = new List<ResCategoryData>();
                            ConvertMethod.GetTempCategoryData(categoryDatasPlatinum, out spliceDatascategoryDatasPlatinum);
                            int tryNum = 0;
                            int forNum = 3;
                            var paging = new Pagination
                            {
                                Page = 1,
                                Rows = 20,
                                Sidx = "CreateDate",
                                Sord = "Desc"
                            };
                            while (tryNum < 4 && forNum > 0)
                            {
                                forNum--;
                                // Platinum filters by ClassificationId rather than GoldTypeItemId,
                                // and its SearchCategoryKey below names that same filter field.
                                var productProductResult = new ZJDataInfo(client).ProductList(new ReqProductList
                                {
                                    UserId = user.UserId,
                                    ProductSearch = new ProductSearch
                                    {
                                        ClassificationId = new List<string> { CategoryIdPlatinum },
                                        Platform = 1,
                                    },
                                 
                                    Pagination = paging
                                });

                                if (productProductResult.Data.Count() >= 4)
                                {
                                    tryNum = productProductResult.Data.Count();
                                    lock (resProductGenus)
                                    {
                                        resProductGenus.Add(new ResProductGenusModel
                                        {
                                            GenusName = "铂金上新",
                                            SearchCategoryKey = "ClassificationId",
                                            SearchIds = new List<string> { CategoryIdPlatinum },
                                            SortCode = 3,
                                            Columns = 4,
                                            Rows = 1,
                                            RollingDirection = 1,
                                            ProductList = productProductResult.Data,
                                        });
                                    }
                                }
                                else if (productProductResult.Data.Count() > 0)
                                {
                                    paging.Rows += 20;
                                }
                                else
                                {
                                    paging.Page += 1;
                                }
                            }
                        });
                        taskPlatinum.Start();
                        taskList.Add(taskPlatinum);
                    }
                    // Blocks until every started task finishes. The tasks are the only writers to
                    // resProductGenus, so reading it afterwards needs no lock. An exception in any
                    // task is thrown here wrapped in an AggregateException.
                    Task.WaitAll(taskList.ToArray());

                    // Tasks can finish in any order, so sorting by SortCode restores the order
                    // gold (1), 18K (2), platinum (3).
                    resultListEntity.Data = resProductGenus.OrderBy(t => t.SortCode).ToList();
                    // This counts groups added, zero to three, not products.
                    resultListEntity.RecordCount = resProductGenus.Count();
                }
                resultListEntity.Costtime = Learun.Util.CommonHelper.TimerEnd(tempTs);
                if (IsRedis)
                {
                    // The cache entry expires DataExpireTime minutes from now, read from
                    // configuration and converted with ToInt.
                    redisCache.WriteCache(resultListEntity, redisKey, DateTime.Now.AddMinutes(Learun.Util.Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                // Error records the exception together with this method's name.
                resultListEntity.Error(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return resultListEntity;
        }
        #endregion
    }
}
