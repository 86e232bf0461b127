/*
 * Builds the section lists for three store landing pages, chosen by the request's DataType: 41 for
 * the gold, colour gold and platinum page, 51 for the diamond selection page and 52 for the
 * recommended area. After verifying the caller, it looks for a cached response keyed by method,
 * app, customer and DataType, and returns it when it holds records. Otherwise each section is
 * filled by its own task, which queries InlayProductList with up to three paging attempts and adds
 * a section model to one shared list under a lock. The method waits for all tasks, orders the
 * sections by SortCode, stamps the elapsed time and writes the result back to the cache.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using Pagination = TALBEREN.Application.ToolEntity.Common.Pagination;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using Learun.Util;
using Learun.Loger;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolWcfService.Common;
using Newtonsoft.Json;
using System.Data;
using System.Security.Cryptography;
using System.CodeDom;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {
        #region 一级页面数据

        /// <summary>
        /// 黄金彩金铂金 总分类页面
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResInlayProductGenusModel>> GetGeneralIndexGenusList(ReqInlayCategory data)
        {
            // The response is filled in step by step and returned at the end. The early exits
            // below return it carrying only the verification error or the classification lookup's
            // code and message.
            ResEntity<List<ResInlayProductGenusModel>> res = new ResEntity<List<ResInlayProductGenusModel>>();

            // Verification runs before anything else. Its result is kept in client, which later
            // supplies the user, the app id for the cache key and the customer id for the price
            // mechanisms. A non-success code is copied into the response and returned at once,
            // with no timing and no cache work.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            // The timer starts before the cache lookup, so a cache hit and a freshly built
            // response both measure Costtime from this point.
            var timer = CommonHelper.TimerStart();
            var cacheKey = "";
            // Caching is switched on for every call. The flag only gates the read below and the
            // write near the end.
            var enableCache = true;

            try
            {
                var user = TjCommon.GetUser(client);

                // The key combines the method name, the current app id and the customer code, then
                // appends the DataType, so each customer and page type gets its own entry; e.g. a
                // request with DataType 51 ends its key with _51.
                cacheKey = string.Format("ToolWcfService_StoreData_{0}_{1}_{2}", MethodBase.GetCurrentMethod().Name, StoreCommon.GetCurrAppId(client), user.CustomerEnCode);
                cacheKey += string.Format("_{0}", data.DataType);
                if (enableCache)
                {
                    var cacheData = redisCache.GetCache<ResEntity<List<ResInlayProductGenusModel>>>(cacheKey);
                    // A cached entry is reused only when it has at least one record, so an empty
                    // result stored earlier is rebuilt on every call instead of being served. A
                    // hit gets a fresh Costtime, so the caller never sees the timing that was
                    // stored.
                    if (cacheData != null && cacheData.RecordCount > 0)
                    {
                        cacheData.Costtime = CommonHelper.TimerEnd(timer);
                        return cacheData;
                    }
                }

                // One data access object and one result list are shared by all section tasks of
                // the chosen page. The list is the only shared state the tasks write to, and every
                // write to it is made under lock.
                ZJDataInfoV2 dataInfo = new ZJDataInfoV2(client);
                List<ResInlayProductGenusModel> resProductGenus = new List<ResInlayProductGenusModel>();
                // The customer's price mechanisms are loaded for every DataType. Pages 51 and 52
                // read them to decide whether any sections are built at all.
                List<AllPriceMechanismList> allPriceMechanisms = new DataCenterV3().GetAllPriceMechanismList(client.Data.CustomerId);
                // Page 41 splits the category data into three groups: gold, colour gold and
                // platinum. Each non-empty group gets its own task.
                if (data.DataType == 41)
                {
                    //黄金彩金铂金页面
                    var indexCategory = dataInfo.GetClassificationList(new StoreBaseEntity(), client);
                    // If the classification lookup fails, its code and message are passed through
                    // and the method returns with no Data, no Costtime and no cache write.
                    if (indexCategory.Code != EnumCode.Success)
                    {
                        res.Data = null;
                        res.RecordCount = 0;
                        res.Code = indexCategory.Code;
                        res.Msg = indexCategory.Msg;
                        return res;
                    }
                    // Takes the category data of the group named 品类. If no such group exists,
                    // FirstOrDefault gives null and reading CategoryData throws, which the catch
                    // block turns into an error response.
                    var productBrands = indexCategory.Data.Where(t => t.CategoryName == "品类").FirstOrDefault().CategoryData;
                    if (productBrands.IsNotEmptyList())
                    {
                        // The 18K gold type id and the PT950 classification id each pick out their
                        // own section. Every other category, except those searched by TagItemId,
                        // falls into the gold group.
                        var CategoryId18k = EnumGoldType.GoldTypeId18K;
                        var CategoryIdPlatinum = EnumClassification.PT950;
                        var categoryDatas18K = productBrands.Where(t => t.CategoryId == CategoryId18k).ToList();
                        var categoryDatasPlatinum = productBrands.Where(t => t.CategoryId == CategoryIdPlatinum).ToList();
                        List<string> ignoreCategoryIds = new List<string> { CategoryId18k, CategoryIdPlatinum };
                        // Example: with categories {18K, PT950, A, B}, where B has
                        // SearchCategoryKey TagItemId, the gold group is just {A}.
                        var categoryDatasGold = productBrands.Where(t => !ignoreCategoryIds.Contains(t.CategoryId) && t.SearchCategoryKey != "TagItemId").ToList();

                        // Each task is created cold, started explicitly and then added to this
                        // list, so WaitAll sees every started task. A section whose category group
                        // is empty gets no task and no entry in the result.
                        List<Task> tasks = new List<Task>();
                        if (categoryDatasGold.IsNotEmptyList())
                        {
                            Task task = new Task(() =>
                            {
                                List<ResCategoryData> categoryDatasGoldTemp = new List<ResCategoryData>();
                                ConvertMethod.GetTempCategoryData(categoryDatasGold, out categoryDatasGoldTemp);
                                //黄金
                                var pagination = new Pagination() { Page = 1, Rows = 50, Sidx = "CreateDate", Sord = "Desc" };
                                int retryCount = 0;
                                int retryTimes = 3;
                                int showNum = 6;
                                // Loop rule shared by every section task: at most three calls.
                                // When a call reaches showNum items, retryCount is set to that
                                // count, which ends the loop after the section is added. A short
                                // non-empty result widens Rows by 20, and an empty result moves to
                                // the next Page. If no call reaches showNum, the section is left
                                // out. Example: Rows 50 gives 3 items, Rows 70 gives 8, so six are
                                // added and the loop stops.
                                while (retryCount < showNum && retryTimes > 0)
                                {
                                    retryTimes--;
                                    var genesusProducts = dataInfo.InlayProductList(new ReqInlayProductList
                                    {
                                        UserId = user.UserId,
                                        ProductSearch = new InlayProductSearch
                                        {
                                            GoldTypeItemId = categoryDatasGold.Where(t => t.SearchCategoryKey == "GoldTypeItemId").Select(t => t.CategoryId).ToList(),
                                            Platform = 1,
                                        },
                                        Pagination = pagination,
                                    });
                                    if (genesusProducts.Data.Count() >= showNum)
                                    {
                                        retryCount = genesusProducts.Data.Count();
                                        // Sections are added from several tasks at once, so the
                                        // shared list is locked for each Add.
                                        lock (resProductGenus)
                                        resProductGenus.Add(new ResInlayProductGenusModel
                                        {
                                            GenusName = "黄金上新",
                                            SearchParam = new { GoldTypeItemId = categoryDatasGold.Where(t => t.SearchCategoryKey == "GoldTypeItemId").Select(t => t.CategoryId).ToList() }.ToJson(),
                                            SortCode = 1,
                                            Columns = 3,
                                            Rows = 2,
                                            RollingDirection = 2,
                                            ProductList = genesusProducts.Data.Take(showNum).ToList(),
                                        });
                                    }
                                    else if (genesusProducts.Data.Count() > 0)
                                    {
                                        // The page size grows, e.g. from 50 to 70, and the next
                                        // call reads the same Page again.
                                        pagination.Rows += 20;
                                    }
                                    else
                                    {
                                        // An empty result moves on to the next page and keeps the
                                        // current page size.
                                        pagination.Page += 1;
                                    }
                                }
                            });
                            task.Start();
                            tasks.Add(task);
                        }
                        if (categoryDatas18K.IsNotEmptyList())
                        {
                            // The colour gold task filters by the single 18K gold type id. It
                            // wants four items, starts with 20 rows and follows the same
                            // three-attempt loop as the gold task.
                            Task task = new Task(() =>
                            {
                                //彩金
                                List<ResCategoryData> categoryDatas18KTemp = new List<ResCategoryData>();
                                ConvertMethod.GetTempCategoryData(categoryDatas18K, out categoryDatas18KTemp);
                                int retryCount = 0;
                                int retryTimes = 3;
                                int showNum = 4;
                                Pagination pagination = new Pagination() { Page = 1, Rows = 20, Sidx = "CreateDate", Sord = "Desc" };
                                while (retryCount < showNum && retryTimes > 0)
                                {
                                    retryTimes--;
                                    var genesusProducts = dataInfo.InlayProductList(new ReqInlayProductList
                                    {
                                        UserId = user.UserId,
                                        ProductSearch = new InlayProductSearch
                                        {
                                            GoldTypeItemId = new List<string> { CategoryId18k },
                                            Platform = 1,
                                        },
                                        Pagination = pagination,
                                    });
                                    // A result of four or more items ends the loop. This section
                                    // keeps the whole returned list rather than cutting it to
                                    // showNum.
                                    if (genesusProducts.Data.Count() >= showNum)
                                    {
                                        retryCount = genesusProducts.Data.Count();
                                        lock (resProductGenus)
                                        resProductGenus.Add(new ResInlayProductGenusModel
                                        {
                                            GenusName = "彩金上新",
                                            SearchParam = new { GoldTypeItemId = new List<string> { CategoryId18k } }.ToJson(),
                                            SortCode = 2,
                                            Columns = 4,
                                            Rows = 1,
                                            RollingDirection = 1,
                                            ProductList = genesusProducts.Data
                                        });
                                    }
                                    else if (genesusProducts.Data.Count() > 0)
                                    {
                                        // Example: 2 items at Rows 20 lead to a second call with
                                        // Rows 40 on the same page.
                                        pagination.Rows += 20;
                                    }
                                    else
                                    {
                                        pagination.Page += 1;
                                    }
                                }
                            });
                            task.Start();
                            tasks.Add(task);
                        }

                        if (categoryDatasPlatinum.IsNotEmptyList())
                        {
                            // The platinum task searches by ClassificationId instead of
                            // GoldTypeItemId, with the PT950 id as its only value. It wants four
                            // items and starts with 20 rows.
                            Task task = new Task(() =>
                            {
                                //铂金
                                List<ResCategoryData> categoryDatasPlatinumTemp = new List<ResCategoryData>();
                                ConvertMethod.GetTempCategoryData(categoryDatasPlatinum, out categoryDatasPlatinumTemp);
                                int retryCount = 0;
                                int retryTimes = 3;
                                int showNum = 4;
                                Pagination pagination = new Pagination() { Page = 1, Rows = 20, Sidx = "CreateDate", Sord = "Desc" };
                                while (retryCount < showNum && retryTimes > 0)
                                {
                                    retryTimes--;
                                    var genesusProducts = dataInfo.InlayProductList(new ReqInlayProductList
                                    {
                                        UserId = user.UserId,
                                        ProductSearch = new InlayProductSearch
                                        {
                                            ClassificationId = new List<string> { CategoryIdPlatinum },
                                            Platform = 1,
                                        },
                                        Pagination = pagination,
                                    });
                                    if (genesusProducts.Data.Count() >= showNum)
                                    {
                                        retryCount = genesusProducts.Data.Count();
                                        // Same locked Add as the other tasks. SortCode 3 places
                                        // platinum after gold and colour gold once the list is
                                        // sorted.
                                        lock (resProductGenus)
                                        resProductGenus.Add(new ResInlayProductGenusModel
                                        {
                                            GenusName = "铂金上新",
                                            SearchParam = new { ClassificationId = new List<string> { CategoryIdPlatinum } }.ToJson(),
                                            SortCode = 3,
                                            Columns = 4,
                                            Rows = 1,
                                            RollingDirection = 1,
                                            ProductList = genesusProducts.Data
                                        });
                                    }
                                    else if (genesusProducts.Data.Count() > 0)
                                    {
                                        pagination.Rows += 20;
                                    }
                                    else
                                    {
                                        pagination.Page += 1;
                                    }
                                }
                            });
                            task.Start();
                            tasks.Add(task);
                        }

                        // Blocks until every started task finishes. If a task throws, WaitAll
                        // raises an AggregateException that the outer catch reports, and res.Data
                        // is never set.
                        Task.WaitAll(tasks.ToArray());

                        // Tasks finish in any order, so the sections are sorted by SortCode: gold
                        // 1, colour gold 2, platinum 3. RecordCount counts sections, not products;
                        // e.g. if only gold and platinum reach their item counts, it is 2.
                        res.Data = resProductGenus.OrderBy(t => t.SortCode).ToList();
                        res.RecordCount = resProductGenus.Count();
                    }
                }
                else if (data.DataType == 51)
                {
                    //钻石臻选页面
                    var priceData = allPriceMechanisms.Where(n => n.PriceAddId == "a72a9fa3-784a-4a15-b60f-7198bd514d96").FirstOrDefault();
                    // Pages 51 and 52 build sections only when the customer has a price mechanism
                    // with this PriceAddId whose PriceNameMark is 1. Otherwise Data stays unset,
                    // and that result is still written to the cache.
                    if (priceData.IsNotEmpty() && priceData.PriceNameMark == 1)
                    {
                        List<Task> tasks = new List<Task>();

                        // The first task fills the one-carat section: main stones of weight 1
                        // under the same PriceAddId. It wants four items and starts from 10 rows.
                        Task task = new Task(() =>
                        {
                            //克拉钻
                            var pagination = new Pagination() { Page = 1, Rows = 10, Sidx = "CreateDate", Sord = "Desc" };
                            int retryCount = 0;
                            int retryTimes = 3;
                            int showNum = 4;
                            while (retryCount < showNum && retryTimes > 0)
                            {
                                retryTimes--;
                                // The filter values StoneWeights, PriceAddId and MainStoneMark are
                                // repeated in SearchParam, so the client's follow-up search
                                // matches this query.
                                var genesusProducts = dataInfo.InlayProductList(new ReqInlayProductList
                                {
                                    UserId = user.UserId,
                                    ProductSearch = new InlayProductSearch
                                    {
                                        StoneWeights = new List<decimal> { 1 },
                                        Platform = 1,
                                        PriceAddId = new List<string>() { "a72a9fa3-784a-4a15-b60f-7198bd514d96" },
                                        MainStoneMark = 1
                                    },
                                    Pagination = pagination,
                                });
                                if (genesusProducts.Data.Count() >= showNum)
                                {
                                    retryCount = genesusProducts.Data.Count();
                                    lock (resProductGenus)
                                    resProductGenus.Add(new ResInlayProductGenusModel
                                    {
                                        GenusName = "克拉钻",
                                        Description = "经典保值好物",
                                        SearchParam = new { StoneWeights = new List<decimal> { 1 }, PriceAddId = new List<string>() { "a72a9fa3-784a-4a15-b60f-7198bd514d96" }, MainStoneMark = 1 }.ToJson(),
                                        Columns = 2,
                                        Rows = 1,
                                        RollingDirection = 1,
                                        BackgrouundColor = "#FFE4E4",
                                        SortCode = 2,
                                        ProductList = genesusProducts.Data.Take(showNum).ToList()
                                    });
                                }
                                else if (genesusProducts.Data.Count() > 0)
                                {
                                    pagination.Rows += 20;
                                }
                                else
                                {
                                    pagination.Page += 1;
                                }
                            }
                        });

                        task.Start();
                        tasks.Add(task);

                        // The half-carat task searches stone weights 0.5 and 0.6. It gets SortCode
                        // 1, so after sorting it appears before the one-carat section even though
                        // it is started second.
                        Task task2 = new Task(() =>
                        {
                            //半克拉
                            var pagination = new Pagination() { Page = 1, Rows = 10, Sidx = "CreateDate", Sord = "Desc" };
                            int retryCount = 0;
                            int retryTimes = 3;
                            int showNum = 4;
                            while (retryCount < showNum && retryTimes > 0)
                            {
                                retryTimes--;
                                var genesusProducts = dataInfo.InlayProductList(new ReqInlayProductList
                                {
                                    UserId = user.UserId,
                                    ProductSearch = new InlayProductSearch
                                    {
                                        StoneWeights = new List<decimal> { (decimal)0.5, (decimal)0.6 },
                                        Platform = 1,
                                        PriceAddId = new List<string>() { "a72a9fa3-784a-4a15-b60f-7198bd514d96" },
                                        MainStoneMark = 1
                                    },
                                    Pagination = pagination,
                                });
                                if (genesusProducts.Data.Count() >= showNum)
                                {
                                    retryCount = genesusProducts.Data.Count();
                                    lock (resProductGenus)
                                    resProductGenus.Add(new ResInlayProductGenusModel
                                    {
                                        GenusName = "半克拉",
                                        Description = "经济实惠显大",
                                        SearchParam = new { StoneWeights = new List<decimal> { (decimal)0.5, (decimal)0.6 }, PriceAddId = new List<string>() { "a72a9fa3-784a-4a15-b60f-7198bd514d96" }, MainStoneMark = 1 }.ToJson(),
                                        Columns = 2,
                                        Rows = 1,
                                        RollingDirection = 1,
                                        BackgrouundColor = "#FDF8EA",
                                        SortCode = 1,
                                        ProductList = genesusProducts.Data
                                    });
                                }
                                else if (genesusProducts.Data.Count() > 0)
                                {
                                    // A short non-empty result widens Rows, e.g. from 10 to 30,
                                    // before the next attempt.
                                    pagination.Rows += 20;
                                }
                                else
                                {
                                    pagination.Page += 1;
                                }
                            }
                        });

                        task2.Start();
                        tasks.Add(task2);

                        // Waits for both diamond tasks. The result can hold zero, one or two
                        // sections, depending on which tasks reached four items within their three
                        // attempts.
                        Task.WaitAll(tasks.ToArray());

                        res.Data = resProductGenus.OrderBy(t => t.SortCode).ToList();
                        res.RecordCount = resProductGenus.Count();
                    }
                }
                else if (data.DataType == 52)
                {
                    //推荐专区
                    var priceData = allPriceMechanisms.Where(n => n.PriceAddId == "a72a9fa3-784a-4a15-b60f-7198bd514d96").FirstOrDefault();
                    // Same price mechanism gate as page 51. Without it, page 52 also returns no
                    // Data.
                    if (priceData.IsNotEmpty() && priceData.PriceNameMark == 1)
                    {
                        List<Task> tasks = new List<Task>();

                        // The classic section filters by one tag id, the PriceMechanismTJDZ price
                        // mechanism, the shared PriceAddId and main stones. It wants four items
                        // and starts from 10 rows.
                        Task task = new Task(() =>
                        {
                            //经典专区
                            var pagination = new Pagination() { Page = 1, Rows = 10, Sidx = "CreateDate", Sord = "Desc" };
                            int retryCount = 0;
                            int retryTimes = 3;
                            int showNum = 4;
                            while (retryCount < showNum && retryTimes > 0)
                            {
                                retryTimes--;
                                var genesusProducts = dataInfo.InlayProductList(new ReqInlayProductList
                                {
                                    UserId = user.UserId,
                                    ProductSearch = new InlayProductSearch
                                    {
                                        TagItemId = new List<string>() { "4b0cc9f4-c90f-412f-8ec2-5370945835e8" },
                                        Platform = 1,
                                        PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismTJDZ },
                                        PriceAddId = new List<string>() { "a72a9fa3-784a-4a15-b60f-7198bd514d96" },
                                        MainStoneMark = 1
                                    },
                                    Pagination = pagination,
                                });
                                // This task, like the others except the luxury one, checks only
                                // the item count and does not check the call's Code.
                                if (genesusProducts.Data.Count() >= showNum)
                                {
                                    retryCount = genesusProducts.Data.Count();
                                    lock (resProductGenus)
                                    resProductGenus.Add(new ResInlayProductGenusModel
                                    {
                                        GenusName = "经典专区",
                                        Description = "简约不简单，经典永流传",
                                        SearchParam = new { TagItemId = new List<string>() { "4b0cc9f4-c90f-412f-8ec2-5370945835e8" }, PriceAddId = new List<string>() { "a72a9fa3-784a-4a15-b60f-7198bd514d96" }, MainStoneMark = 1, SearchCategoriesItemKeys = new List<string> { "TagItemId" } }.ToJson(),
                                        Columns = 2,
                                        Rows = 1,
                                        RollingDirection = 1,
                                        BackgrouundColor = "#FFE4E4",
                                        BackgrouundImg = "https://images.example/WisdomStore/categoryImage/v20231030/DeluxeZone2xImg.png",
                                        SortCode = 1,
                                        ProductList = genesusProducts.Data.Take(showNum).ToList()
                                    });
                                }
                                else if (genesusProducts.Data.Count() > 0)
                                {
                                    pagination.Rows += 20;
                                }
                                else
                                {
                                    pagination.Page += 1;
                                }
                            }
                        });

                        task.Start();
                        tasks.Add(task);

                        // The luxury section filters by a different tag id under the same
                        // PriceAddId. It has no price mechanism filter and gets SortCode 2, so it
                        // follows the classic section.
                        Task task2 = new Task(() =>
                        {
                            //豪华专区
                            var pagination = new Pagination() { Page = 1, Rows = 10, Sidx = "CreateDate", Sord = "Desc" };
                            int retryCount = 0;
                            int retryTimes = 3;
                            int showNum = 4;
                            while (retryCount < showNum && retryTimes > 0)
                            {
                                retryTimes--;
                                var genesusProducts = dataInfo.InlayProductList(new ReqInlayProductList
                                {
                                    UserId = user.UserId,
                                    ProductSearch = new InlayProductSearch
                                    {
                                        TagItemId = new List<string>() { "8743f22f-b94d-4863-a124-7c906bfba9a4" },
                                        Platform = 1,
                                        PriceAddId = new List<string>() { "a72a9fa3-784a-4a15-b60f-7198bd514d96" },
                                        MainStoneMark = 1
                                    },
                                    Pagination = pagination,
                                });
                                // This task also requires a success code. A failed call that still
                                // returns items takes the Rows branch and uses up one of the three
                                // attempts.
                                if (genesusProducts.Code == EnumCode.Success && genesusProducts.Data.Count() >= showNum)
                                {
                                    retryCount = genesusProducts.Data.Count();
                                    lock (resProductGenus)
                                    resProductGenus.Add(new ResInlayProductGenusModel
                                    {
                                        GenusName = "豪华专区",
                                        Description = "群星环绕，璀璨显大",
                                        SearchParam = new { TagItemId = new List<string>() { "8743f22f-b94d-4863-a124-7c906bfba9a4" }, PriceAddId = new List<string>() { "a72a9fa3-784a-4a15-b60f-7198bd514d96" }, SearchCategoriesItemKeys = new List<string> { "TagItemId" }, MainStoneMark = 1 }.ToJson(),
                                        Columns = 2,
                                        Rows = 1,
                                        RollingDirection = 1,
                                        BackgrouundColor = "#FDF8EA",
                                        BackgrouundImg = "https://images.example/WisdomStore/categoryImage/v20231030/ClassicsZone2xImg.png",
                                        SortCode = 2,
                                        ProductList = genesusProducts.Data
                                    });
                                }
                                else if (genesusProducts.Data.Count() > 0)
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
                        tasks.Add(task2);

                        // Both recommendation tasks must finish before the shared list is sorted
                        // and counted.
                        Task.WaitAll(tasks.ToArray());

                        res.Data = resProductGenus.OrderBy(t => t.SortCode).ToList();
                        res.RecordCount = resProductGenus.Count();
                    }
                }

                //记录调用时间长度
                res.Costtime = CommonHelper.TimerEnd(timer);

                // Whatever the chosen branch produced is written with an expiry of DataExpireTime
                // minutes from config; e.g. a value of 10 keeps the entry for ten minutes. Entries
                // without records are stored but skipped by the read above.
                if (enableCache)
                {
                    redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one rethrown by WaitAll, becomes an error response
                // carrying its message, the serialized request and the method name. Nothing is
                // cached on this path.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Reached after a built result, after a DataType with no matching branch, and after a
            // caught exception. In the no-branch case only the timing is set.
            return res;
        }

        #endregion
    }
}
