/*
 * Serves home-page data to the app over WCF. Each public operation checks the caller, times its
 * work with a stopwatch and returns a response envelope carrying a code, a message, data, a record
 * count and the elapsed time. GetMallGenuModel, GetIndexCategoryList and GetCategoryList first
 * look for a cached response under a per-customer key; on a miss they assemble category data from
 * data-access helpers and write the result back with an expiry read from configuration. A static
 * cache handle and a static data-service client are shared by all instances and are set up in the
 * constructor. The instance field client holds the verified caller and is overwritten at the start
 * of each operation.
 */
using TALBEREN.Application.ToolEntity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Cache.Factory;
using Learun.Util;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// App首页数据
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class AppData : IAppData
    {
        /// <summary>
        /// redis
        /// </summary>
        public static Learun.Cache.Base.IStackCache redisCache = null;
        /// <summary>
        /// 数据服务
        /// </summary>
        public static zbs_Client_References.ICyteVexDataApiServiceReference.IDataApi dataService = null;

        /// <summary>
        /// Fills the shared static handles only when they are unset, so later instances reuse the
        /// cache handle and client created by an earlier one.
        /// </summary>
        public AppData()
        {
            if (redisCache == null)
            {
                //redis库
                redisCache = CacheFactory.StackCaChe();
            }
            // The data client is also rebuilt when its channel is in the Faulted state, because a
            // faulted WCF channel cannot carry further calls.
            if (dataService == null || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
            {
                //数据获取服务
                dataService = new zbs_Client_References.ICyteVexDataApiServiceReference.DataApiClient();
            }
        }

        /// <summary>
        /// 1.获取公共客户信息
        /// </summary>
        private RequestHead<ClientEntity> client;

        /// <summary>
        /// Has an empty body and returns at once.
        /// </summary>
        public void DoWork()
        {
        }

        /// <summary>
        /// 50.v3获取首页-类型（主钻/单主钻/配石/单配石）
        /// /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductGenusModel> GetMallGenuModel(StoreBaseEntity data)
        {
            ResEntity<ResProductGenusModel> resData = new ResEntity<ResProductGenusModel>();

            // Verification2 stops the request only on an authentication error; any other code lets
            // the operation go on.
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.鉴权错误)
            {
                resData.Error(client);
                return resData;
            }
            // The stopwatch started here is read into Costtime on both the cache-hit path and the
            // freshly built path.
            Stopwatch stopwatch = CommonHelper.TimerStart();

            try
            {
                string cacheKey = "";
                var tjclient = TjCommon.GetUser(client);
                bool isOpenRedis = true;
                // The key joins a fixed prefix, the name of the running method taken from the
                // stack frame, and the customer id, for example
                // ToolWcfService_AppData_GetMallGenuModel_ followed by the id. If GetUser returns
                // null the id part is empty, so every such caller uses the same key.
                cacheKey = "ToolWcfService_AppData_" + new StackTrace().GetFrame(0).GetMethod().Name + "_" + tjclient?.CustomerId;

                if (isOpenRedis)
                {
                    // On a hit the cached envelope is returned unchanged except for a fresh
                    // Costtime.
                    var t = redisCache.GetCache<ResEntity<ResProductGenusModel>>(cacheKey);
                    if (t != null)
                    {
                        t.Costtime = CommonHelper.TimerEnd(stopwatch);
                        return t;
                    }
                }

                // Fetches the grouped classification lists for the request; its Code and Msg are
                // copied into the response further down.
                var categoryListIndex = new ZJDataInfo().GetClassificationList(data, client);

                ResProductGenusModel productGenus = new ResProductGenusModel();

                // Picks the group whose name is 品类. FirstOrDefault yields null when no group
                // matches, and reading CategoryData from null then throws, which ends in the catch
                // block below.
                var categoryData =
                    categoryListIndex.Data.Where(t => t.CategoryName == "品类").FirstOrDefault().CategoryData;

                // When categoryData is empty, productGenus keeps the blank model created above, so
                // the caller gets an empty model rather than null.
                resData.Data = null;

                if (categoryData.IsNotEmptyList())
                {
                    List<ResCategoryData> tempCategoryData = new List<ResCategoryData>();
                    if (categoryData.IsNotEmptyList())
                    {
                        // Converts the raw category entries into the response shape through the
                        // out parameter.
                        ConvertMethod.GetTempCategoryData(categoryData.ToList(), out tempCategoryData);

                        // SearchIds holds the ids of entries whose search key is GoldTypeItemId;
                        // the layout values ask for a 2 by 2 grid with rolling direction 2.
                        productGenus = new ResProductGenusModel()
                        {
                            GenusName = "新品上新",
                            SearchCategoryKey = "GoldTypeItemId",
                            SearchIds = categoryData.Where(t => t.SearchCategoryKey == "GoldTypeItemId")
                                .Select(t => t.CategoryId).ToList(),
                            CategoryList = tempCategoryData,
                            Columns = 2,
                            Rows = 2,
                            RollingDirection = 2,
                        };
                    }
                }

                resData.Data = productGenus;
                // Passing through the classification call's code and message lets a failure there
                // reach the caller even when a model was built.
                resData.Code = categoryListIndex.Code;
                resData.Msg = categoryListIndex.Msg;
                resData.Costtime = CommonHelper.TimerEnd(stopwatch);

                // Only successful responses are cached. Expiry is now plus DataExpireTime minutes,
                // so a setting of 30 keeps the entry for 30 minutes.
                if (isOpenRedis && resData.Code == EnumCode.数据返回成功)
                {
                    redisCache.WriteCache(resData, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception e)
            {
                // Any exception in the block, including the null case above, becomes a
                // system-error code with a fixed message and null data.
                resData.Code = EnumCode.系统异常;
                resData.Msg = "数据获取出错！";
                resData.Data = null;
            }

            return resData;
        }

        /// <summary>
        /// 49.v3获取首页-分类（AB）
        /// /// </summary>
        /// <returns></returns>
        public ResListEntity<List<ResStyleModel>> GetIndexCategoryList()
        {
            //返回的json数据
            ResListEntity<List<ResStyleModel>> resData = new ResListEntity<List<ResStyleModel>>().Create();

            //相应客户端请求验证
            client = new VerificationHelp().Verification2();
            // Same authentication gate as the other operations: only an authentication error
            // returns early.
            if (client.Code == EnumCode.鉴权错误)
            {
                resData.Error(client);
                return resData;
            }

            Stopwatch stopwatch = CommonHelper.TimerStart();

            try
            {
                string cacheKey = "";
                var tjclient = TjCommon.GetUser(client);
                bool isOpenRedis = true;
                cacheKey = "ToolWcfService_AppData_" + new StackTrace().GetFrame(0).GetMethod().Name + "_" + tjclient?.CustomerId;

                if (isOpenRedis)
                {
                    var t = redisCache.GetCache<ResListEntity<List<ResStyleModel>>>(cacheKey);
                    // A cached response counts only if RecordCount is above zero, so an empty
                    // stored result forces a rebuild.
                    if (t != null && t.RecordCount > 0)
                    {
                        t.Costtime = CommonHelper.TimerEnd(stopwatch);
                        return t;
                    }
                }

                // Reads a category list under the same key as the full response.
                var categoryData = redisCache.GetCache<List<ResCategoryData>>(cacheKey);

                // When no list is found, it is rebuilt from the top-level categories (ParentId
                // "0") plus per-category product counts for this app and customer.
                if (!categoryData.IsNotEmptyList())
                {
                    categoryData = new List<ResCategoryData>();
                    DataCenter dataOperate = new DataCenter();
                    //获取品类基础数据项列表
                    var categories = dataOperate.GetCategoryModelList().Where(t => t.ParentId == "0");
                    //获取商品品类数量列表
                    var productCategories =
                        dataOperate.GetProductCategoryList(new StoreBaseEntity()
                        {
                            AppId = client.AppId,
                            CustomerId = tjclient.CustomerId
                        });

                    foreach (var item in categories)
                    {
                        // CategoryValue sums Nums over the product-count rows with the same
                        // category id. Two rows with Nums 3 and 5 give 8, and a category with no
                        // rows gives 0.
                        ResCategoryData c = new ResCategoryData()
                        {
                            CategoryId = item.CategoryId,
                            CategoryName = item.CategoryName,
                            ImageUrl = item.ImageUrl,
                            Sort = item.SortCode.ToInt(),
                            SearchCategoryKey = "CategoryId",
                            CategoryValue = productCategories.Where(t => t.CategoryId == item.CategoryId)
                                                .Sum(t => t.Nums).ToInt(),
                            Unit = "件"
                        };
                        categoryData.Add(c);
                    }

                    // The rebuilt list is cached for a fixed 10 minutes, independent of the
                    // configured expiry.
                    redisCache.WriteCache(categoryData, cacheKey, DateTime.Now.AddMinutes(10));
                }

                // The dictionary keys are the Sort values routed to the upper-left group (1, 10,
                // 20) and the upper-right group (40, 50, 60); the values are passed unchanged to
                // GetV2CategoryData.
                Dictionary<int, int> leftSortDic = new Dictionary<int, int> { { 1, 1 }, { 10, 2 }, { 20, 2 } };
                Dictionary<int, int> rightSortDic = new Dictionary<int, int> { { 40, 1 }, { 50, 2 }, { 60, 2 } };
                // Every Sort value not claimed by either side goes into the Other group.
                List<int> otherSortList = categoryData.Where(t =>
                        !leftSortDic.Keys.Contains(t.Sort) &&
                        !rightSortDic.Keys.Contains(t.Sort))
                    .Select(t => t.Sort).ToList();
                // List.Remove drops only the first match, so if two categories share Sort 90, one
                // 90 stays in the list.
                otherSortList.Remove(90);
                otherSortList.Remove(110);
                otherSortList.Remove(150);
                otherSortList.Remove(160);

                var data = new List<ResStyleModel>();

                if (categoryData.IsNotEmptyList())
                {
                    // All three groups are cut from the same category list, either by dictionary
                    // or by sort list, with the same "Classification" argument.
                    var leftData = ConvertMethod.GetV2CategoryData(categoryData, leftSortDic, null, "Classification");
                    var rightData = ConvertMethod.GetV2CategoryData(categoryData, rightSortDic, null, "Classification");
                    var other = ConvertMethod.GetV2CategoryData(categoryData, null, otherSortList, "Classification");

                    // A group is added only when it has entries, in the order UpperLeft,
                    // UpperRight, Other; the first two use 3 columns.
                    if (leftData != null && leftData.Count() > 0)
                    {
                        data.Add(new ResStyleModel()
                        {
                            StyleName = "UpperLeft",
                            Columns = 3,
                            CategoryList = leftData
                        });
                    }

                    if (rightData != null && rightData.Count() > 0)
                    {
                        data.Add(new ResStyleModel()
                        {
                            StyleName = "UpperRight",
                            Columns = 3,
                            CategoryList = rightData
                        });
                    }

                    if (other != null && other.Count() > 0)
                    {
                        // Other sets Columns to its own item count, so five items give five
                        // columns.
                        data.Add(new ResStyleModel()
                        {
                            StyleName = "Other",
                            Columns = other.Count(),
                            CategoryList = other
                        });
                    }
                }

                resData.Data = data;
                // RecordCount is the number of style groups (0 to 3), not the number of
                // categories.
                resData.RecordCount = data.Count();
                resData.Costtime = CommonHelper.TimerEnd(stopwatch);

                if (isOpenRedis)
                {
                    // Written with the DataExpireTime setting, and unlike GetMallGenuModel it is
                    // not gated on the response code.
                    redisCache.WriteCache(resData, cacheKey,
                        DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception e)
            {
                // Exceptions from the data calls or the grouping end here with a system-error code
                // and null data.
                resData.Code = EnumCode.系统异常;
                resData.Msg = "数据获取出错！";
                resData.Data = null;
            }
            
            return resData;
        }

        /// <summary>
        /// 49.1获取品类基础数据项
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResCategoryData>> GetCategoryList()
        {
            ResEntity<List<ResCategoryData>> resData =
                new ResEntity<List<ResCategoryData>>().Create();

            client = new VerificationHelp().Verification2();
            // Only an authentication error returns early here.
            if (client.Code == EnumCode.鉴权错误)
            {
                resData.Error(client);
                return resData;
            }

            Stopwatch stopwatch = CommonHelper.TimerStart();

            try
            {
                string cacheKey = "";
                var tjclient = TjCommon.GetUser(client);
                bool isOpenRedis = true;
                cacheKey = "ToolWcfService_AppData_" + new StackTrace().GetFrame(0).GetMethod().Name + "_" + tjclient?.CustomerId;

                if (isOpenRedis)
                {
                    var t = redisCache.GetCache<ResEntity<List<ResCategoryData>>>(cacheKey);
                    // As in GetIndexCategoryList, a cached response is used only when RecordCount
                    // is above zero.
                    if (t != null && t.RecordCount > 0)
                    {
                        t.Costtime = CommonHelper.TimerEnd(stopwatch);
                        return t;
                    }
                }

                // Looks up a category list under the same key as the full response.
                List<ResCategoryData> category = redisCache.GetCache<List<ResCategoryData>>(cacheKey);
                if (!category.IsNotEmptyList())
                {
                    category = new List<ResCategoryData>();
                    DataCenter dataOperate = new DataCenter();

                    // Only top-level categories (ParentId "0") are listed. Unlike
                    // GetIndexCategoryList, CategoryValue is left unset because no product counts
                    // are fetched.
                    var categoryItems = dataOperate.GetCategoryModelList().Where(t => t.ParentId == "0");

                    foreach (var item in categoryItems)
                    {
                        ResCategoryData c = new ResCategoryData()
                        {
                            CategoryId = item.CategoryId,
                            CategoryName = item.CategoryName,
                            ImageUrl = item.ImageUrl,
                            Sort = item.SortCode.ToInt(),
                            SearchCategoryKey = "CategoryId",
                            Unit = "件"
                        };
                        category.Add(c);
                    }

                    // Data and RecordCount are filled only inside the rebuild branch.
                    resData.Data = category;
                    resData.RecordCount = category.Count();
                }

                if (isOpenRedis)
                {
                    // Written with the LongDataExpireTime setting rather than DataExpireTime.
                    redisCache.WriteCache(resData, cacheKey,
                        DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                }
            }
            catch (Exception e)
            {
                resData.Code = EnumCode.系统异常;
                resData.Msg = "数据获取出错！";
                resData.Data = null;
            }
            // Costtime is set after the try/catch, so error responses carry the elapsed time too.
            resData.Costtime = CommonHelper.TimerEnd(stopwatch);
            return resData;
        }

        /// <summary>
        /// 49.2新获取首页-品类-镶嵌/形状/类型
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResIndexGeneralCategoryData>> GetGeneralCategoryList(
            ReqInlayCategory data)
        {
            //返回的json数据
            ResEntity<List<ResIndexGeneralCategoryData>> resData =
                new ResEntity<List<ResIndexGeneralCategoryData>>();

            client = new VerificationHelp().Verification2();
            // Only an authentication error returns early.
            if (client.Code == EnumCode.鉴权错误)
            {
                resData.Error(client);
                return resData;
            }

            Stopwatch stopwatch = CommonHelper.TimerStart();

            // The request is forced to main stones only, and each lookup below builds its own
            // request with MainStoneMark 2 again.
            data.MainStoneMark = 2;//只取主钻

            // Unlike the cached operations, this method has no try block, so an exception from
            // these lookups propagates to WCF as a fault.
            ZJDataInfo zjData = new ZJDataInfo(client);
            #region 获取钻石分类列表

            List<ResIndexGeneralCategoryData> categoryData = new List<ResIndexGeneralCategoryData>();

            // With no DataType, it returns up to two groups: the type lookup renamed 品类 with
            // SortCode 1, and the shape lookup renamed 款式 with SortCode 2.
            if (data.DataType.IsEmpty())
            {
                var c = zjData.GetIndexGeneralCategoryModel(
                    new ReqInlayCategory() { DataType = (int)EnumInlayCategory.类型, MainStoneMark = 2 })
                .Data;
                // Each of the two groups is added only when it exists and has category entries.
                if (c.IsNotEmpty() && c.CategoryData.IsNotEmptyList())
                {
                    c.SortCode = 1;
                    c.CategoryName = "品类";

                    categoryData.Add(c);
                }
                var i = zjData.GetIndexGeneralCategoryModel(
                    new ReqInlayCategory() { DataType = (int)EnumInlayCategory.形状, MainStoneMark = 2 })
                .Data;
                if (i.IsNotEmpty() && i.CategoryData.IsNotEmptyList())
                {
                    i.SortCode = 2;
                    i.CategoryName = "款式";

                    categoryData.Add(i);
                }
            }
            else
            {
                // With a DataType, that single lookup is added as returned, without the emptiness
                // check used above.
                var t = zjData.GetIndexGeneralCategoryModel(
                    new ReqInlayCategory() { DataType = data.DataType, MainStoneMark = 2 })
                .Data;
                categoryData.Add(t);
            }

            // Data stays unset when nothing was collected, and RecordCount is then 0.
            if (categoryData.IsNotEmptyList())
            {
                resData.Data = categoryData;
            }

            #endregion

            resData.RecordCount = categoryData.Count;
            resData.Costtime = CommonHelper.TimerEnd(stopwatch);
            return resData;
        }

        /// <summary>
        /// 49.2V2新获取首页-品类-镶嵌/形状/类型
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResIndexGeneralCategoryData>> GetGeneralCategoryListV2(
            ReqInlayCategory data)
        {
            //返回的json数据
            ResEntity<List<ResIndexGeneralCategoryData>> resData =
                new ResEntity<List<ResIndexGeneralCategoryData>>();

            // Follows the same steps as GetGeneralCategoryList: authentication, forcing main
            // stones, one or two general-category lookups, and no try block.
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.鉴权错误)
            {
                resData.Error(client);
                return resData;
            }

            Stopwatch stopwatch = CommonHelper.TimerStart();

            data.MainStoneMark = 2;//只取主钻

            ZJDataInfo zjData = new ZJDataInfo(client);
            #region 获取钻石分类列表

            List<ResIndexGeneralCategoryData> categoryData = new List<ResIndexGeneralCategoryData>();

            // Empty DataType gives the type group (品类, SortCode 1) and the shape group (款式,
            // SortCode 2), each only if it has entries.
            if (data.DataType.IsEmpty())
            {
                var c = zjData.GetIndexGeneralCategoryModel(
                    new ReqInlayCategory() { DataType = (int)EnumInlayCategory.类型, MainStoneMark = 2 })
                .Data;
                if (c.IsNotEmpty() && c.CategoryData.IsNotEmptyList())
                {
                    c.SortCode = 1;
                    c.CategoryName = "品类";

                    categoryData.Add(c);
                }
                var i = zjData.GetIndexGeneralCategoryModel(
                    new ReqInlayCategory() { DataType = (int)EnumInlayCategory.形状, MainStoneMark = 2 })
                .Data;
                if (i.IsNotEmpty() && i.CategoryData.IsNotEmptyList())
                {
                    i.SortCode = 2;
                    i.CategoryName = "款式";

                    categoryData.Add(i);
                }
            }
            else
            {
                // A given DataType adds its lookup result without checking it.
                var t = zjData.GetIndexGeneralCategoryModel(
                    new ReqInlayCategory() { DataType = data.DataType, MainStoneMark = 2 })
                .Data;
                categoryData.Add(t);
            }

            if (categoryData.IsNotEmptyList())
            {
                resData.Data = categoryData;
            }

            #endregion

            // RecordCount counts the groups collected, which is 0 when none were found.
            resData.RecordCount = categoryData.Count;
            resData.Costtime = CommonHelper.TimerEnd(stopwatch);
            return resData;
        }

        /// <summary>
        /// 49.3获取附加费列表（IOS版）
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<SuperClientAddPriceModel>> GetPriceAddList(ReqPriceAddModel data)
        {
            //返回的json数据
            ResEntity<List<SuperClientAddPriceModel>> resData = new ResEntity<List<SuperClientAddPriceModel>>().Create();

            // This operation uses Verification rather than Verification2 and continues only on a
            // success code, so any other code returns early.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.数据返回成功)
            {
                resData.Error(client);
                return resData;
            }


            Stopwatch stopwatch = CommonHelper.TimerStart();

            try
            {
                // Reads the customer's role mark for the channel "Four9ToThree9Mark" and converts
                // it to a boolean.
                var is94 = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole()
                {
                    ChannelId = "Four9ToThree9Mark"
                }).Data.ToBool();
                string noPriceAddIds = "";
                if (is94)
                {
                    // When the mark is set, the filter below drops the surcharge entry with this
                    // fixed category id.
                    noPriceAddIds = "ab71decb-957c-472f-a16a-99bc3a07b641";
                }

                // Loads the customer's surcharge categories and removes any entry whose
                // BuyCategoryId equals noPriceAddIds.
                var findAddData = new PriceMechanismCenter().GetCommonV2PriceAddList(client.Data.CustomerId).Where(n => n.BuyCategoryId != noPriceAddIds);
                
                List<SuperClientAddPriceModel> superClientAddPrice = new List<SuperClientAddPriceModel>();
                if (findAddData.IsNotEmptyList())
                {
                    // Only the category id and name are copied into each returned item.
                    foreach (var s in findAddData)
                    {
                        SuperClientAddPriceModel item = new SuperClientAddPriceModel();
                        item.PriceAddId = s.BuyCategoryId;
                        item.PriceAddName = s.BuyCategoryName;
                        superClientAddPrice.Add(item);
                    }
                }
                
                // When nothing matches, Data is an empty list and RecordCount is 0.
                resData.Data = superClientAddPrice;
                resData.RecordCount = resData.Data.Count();
            }
            catch (Exception e)
            {
                // Exceptions from the role lookup or the surcharge list end here with a
                // system-error code and null data.
                resData.Code = EnumCode.系统异常;
                resData.Msg = "数据获取出错！";
                resData.Data = null;
            }
            // Set after the try/catch so that error responses also report the elapsed time.
            resData.Costtime = CommonHelper.TimerEnd(stopwatch);
            return resData;
        }
    }
}
