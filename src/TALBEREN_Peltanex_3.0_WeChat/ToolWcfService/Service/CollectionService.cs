/*
 * Exposes WCF operations for a store account's browsing and analytics data: counting and listing
 * product views, browse history, recording views, per-customer, per-category and per-item
 * statistics, and exporting statistics, valid orders and wallet history. Each operation except
 * DoWork first calls VerificationHelp and stores the result in the shared client field. Most
 * operations then resolve the account through TjCommon.GetUser, so every query is scoped to that
 * CustomerId. Filters are built as LINQ expressions or request objects and handed to BLL classes;
 * product details come from ZJDataInfoV2 and wallet logs from AccountServiceInfo. Excel exports go
 * to a MemoryStream and are uploaded to Aliyun OSS, returning the file URL.
 */
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using Learun.Util.Aliyun;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Diagnostics;
using System.Data;
using Learun.Application.TwoDevelopment.TALBEREN_Collection;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util.Operat;
using StackExchange.Redis;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity;
using Pagination = TALBEREN.Application.ToolEntity.Common.Pagination;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// IncludeExceptionDetailInFaults sends exception details back to the caller in faults, which
    /// matters most for the two operations below that have no catch block.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class CollectionService : ICollectionService
    {

        /// <summary>
        /// Redis stack cache created with each service instance; only SaveCollectionLog writes to
        /// it, and only when the LogCollectMark setting is on.
        /// </summary>
        private IStackCache redisCache = CacheFactory.StackCaChe();

        /// <summary>
        /// Caller verification result shared by all operations: each public method overwrites it at
        /// its start, then reads it later in that same method for GetUser, the AppId checks and the
        /// Error calls in catch blocks.
        /// </summary>
        private RequestHead<ClientEntity> client;
        public void DoWork()
        {
        }

        /// <summary>
        /// 商品浏览记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResBrowseModel>> GetBrowseProductModel(ReqBrowseProduct data)
        {
            // Result is created first so that the verification failure path below can return it
            // with the client's error copied in.
            ResListEntity<List<ResBrowseModel>> result = new ResListEntity<List<ResBrowseModel>>().Create();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification();
            // Any code other than success stops the request here, before the stopwatch starts, so
            // rejected calls carry no Costtime.
            if (client.Code != EnumCode.success)
            {
                //验证用户状态
                result.Error(client);
                return result;
            }

            // Stopwatch is started only after verification and read at the end into Costtime on
            // the success path.
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // A null request becomes an empty one, which has no Category, no dates and no
                // DateType, so it counts both apps over all time.
                data = data ?? new ReqBrowseProduct();
                var user = TjCommon.GetUser(client);
                // Starts from an always-true predicate and narrows it with And; every query is
                // limited to the caller's CustomerId.
                Expression<Func<CollectionDataEntity, bool>> expression = LinqExtensions.True<CollectionDataEntity>();
                expression = expression.And(t => t.CustomerId == user.CustomerId);
                // Category 1 maps to AppId 11 and category 2 to AppId 12; only these two branches
                // honour VisitorId, which is matched against CustomerSonId.
                if (data.Category == 1)//微金
                {
                    expression = expression.And(t => t.AppId == 11);
                    if (!data.VisitorId.IsEmpty())
                    {
                        expression = expression.And(t => t.CustomerSonId == data.VisitorId);
                    }
                }
                else if (data.Category == 2)//足金
                {
                    expression = expression.And(t => t.AppId == 12);
                    if (!data.VisitorId.IsEmpty())
                    {
                        expression = expression.And(t => t.CustomerSonId == data.VisitorId);
                    }
                }
                else//全部
                {
                    // Any other Category, including null, counts both AppIds together and ignores
                    // VisitorId.
                    expression = expression.And(t => t.AppId == 12 || t.AppId == 11);

                }
                // An explicit range needs both StartDate and EndDate; with only one of them set,
                // the code falls through to DateType, and with neither it applies no date filter.
                if (data.StartDate.ToSafeString().IsNotEmpty() && data.EndDate.ToSafeString().IsNotEmpty())
                {
                    var endDate = data.EndDate.ToSafeString().ToDate();
                    var startDate = data.StartDate.ToSafeString().ToDate();
                    // Both bounds are exclusive, so a record stamped exactly at startDate or
                    // endDate is not counted.
                    expression = expression.And(t => t.CreateDate < endDate && t.CreateDate > startDate);
                }
                else if (!data.DateType.IsEmpty())
                {
                    // Default lower bound is midnight six days back, which also stays in force for
                    // DateType values outside 1 to 5.
                    DateTime nowDate = Convert.ToDateTime(DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd"));
                    switch (data.DateType)
                    {
                        case 1://今天
                            // Day values are rounded to midnight by formatting as yyyy-MM-dd and
                            // parsing back, dropping the time of day.
                            nowDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                            break;
                        case 2://近一周
                            // Week example: called at 15:00 on a given day, nowDate is midnight
                            // six days earlier, so the window spans seven calendar days including
                            // today.
                            nowDate = Convert.ToDateTime(DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd"));
                            break;
                        case 3://近一月
                            // Month example: called on the 20th, AddMonths(-1) gives the 20th of
                            // the previous month and AddDays(1) moves it to the 21st, whose
                            // midnight is the lower bound.
                            nowDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1).AddDays(1).ToString("yyyy-MM-dd"));
                            break;
                        case 4://近半年
                            nowDate = Convert.ToDateTime(DateTime.Now.AddMonths(-6).AddDays(1).ToString("yyyy-MM-dd"));
                            break;
                        case 5://近一年
                            nowDate = Convert.ToDateTime(DateTime.Now.AddMonths(-12).AddDays(1).ToString("yyyy-MM-dd"));
                            break;
                        default:
                            break;
                    }
                    // Upper bound is the current instant, and CreateDate must be strictly after
                    // nowDate.
                    expression = expression.And(t => t.CreateDate <= DateTime.Now && t.CreateDate > nowDate);
                }
                // Loads matching rows and groups them by AppId into one count per app; AppId 11
                // becomes Category 1 and every other AppId becomes Category 2.
                var res1 = new StoreCollectionDataBLL().GetEntitysByField(expression).GroupBy(t => new { Category = t.AppId }).Select(t => new ResBrowseModel()
                {
                    Category = (t.Key.Category.ToInt() == 11 ? 1 : 2),
                    RowCnt = t.Count()
                }).ToList();
                if (res1 == null)
                {
                    res1 = new List<ResBrowseModel>() { new ResBrowseModel() { Category = 1, RowCnt = 0 }, new ResBrowseModel() { Category = 2, RowCnt = 0 } };
                }
                // When only one category has rows, the other is added with a zero count so the
                // client sees both. With no matching rows the list stays empty and is returned as
                // is.
                if (res1 != null && res1.Count == 1)
                {
                    var _categoryId = res1.FirstOrDefault().Category;
                    // Picks the missing category by removing the present one from "12": for
                    // Category 1, "12".Replace("1", "") leaves "2", so a Category 2 entry with
                    // RowCnt 0 is added.
                    var temp = "12".Replace(_categoryId.ToString(), "");
                    res1.Add(new ResBrowseModel() { Category = temp.ToInt(), RowCnt = 0 });
                }
                result.Data = res1;

                result.RecordCount = res1.Count();
                result.Code = EnumCode.success;
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                result.Error(client);
                // Logs the method name, the request as JSON and the exception message; the
                // response code comes from result.Error with the verified client.
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message);
            }
            return result;
        }

        /// <summary>浏览商品详情
        /// 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResStoreProductList>> GetBrowseProductData(ReqBrowseProduct data)
        {

            // Lists products the caller's visitors viewed, pairing each view log entry with the
            // product details fetched from ZJDataInfoV2.
            ResListEntity<List<ResStoreProductList>> result = new ResListEntity<List<ResStoreProductList>>().Create();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification();
            if (client.Code != EnumCode.success)
            {
                //验证用户状态
                result.Error(client);
                return result;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // This initial value is replaced below once the product IDs are known.
                var inputModel = new ReqProductList();
                var user = TjCommon.GetUser(client);
                // Unlike the count method, this one filters CustomerApiLogEntity rows and compares
                // Category directly instead of mapping it to an AppId.
                Expression<Func<CustomerApiLogEntity, bool>> expression = LinqExtensions.True<CustomerApiLogEntity>();
                expression = expression.And(t => t.CustomerId == user.CustomerId);

                // Category is forced to 1 unless it is exactly 1 or 2; a null Category, for
                // example, is treated as 1.
                if (data.Category == null || !("1,2").Contains(data.Category.ToString()))
                    data.Category = 1;
                if (data.Category == 1)//微金
                {
                    expression = expression.And(t => t.Category == data.Category);
                    if (!data.VisitorId.IsEmpty())
                    {
                        // For Category 1, VisitorId is matched against StoreCustomerId; for
                        // Category 2 it is matched against WechatId.
                        expression = expression.And(t => t.StoreCustomerId == data.VisitorId);
                    }
                }
                else if (data.Category == 2)//足金
                {
                    expression = expression.And(t => t.Category == data.Category);
                    if (!data.VisitorId.IsEmpty())
                    {
                        expression = expression.And(t => t.WechatId == data.VisitorId);
                    }

                }
                // Same date filtering as GetBrowseProductModel: an explicit range with exclusive
                // bounds takes priority, then the DateType windows, otherwise no date limit.
                if (data.StartDate.ToSafeString().IsNotEmpty() && data.EndDate.ToSafeString().IsNotEmpty())
                {
                    var endDate = data.EndDate.ToSafeString().ToDate();
                    var startDate = data.StartDate.ToSafeString().ToDate();
                    expression = expression.And(t => t.CreateDate < endDate && t.CreateDate > startDate);
                }
                else if (!data.DateType.IsEmpty())
                {
                    DateTime nowDate = Convert.ToDateTime(DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd"));
                    switch (data.DateType)
                    {
                        case 1://今天
                            nowDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                            break;
                        case 2://近一周
                            nowDate = Convert.ToDateTime(DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd"));
                            break;
                        case 3://近一月
                            nowDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1).AddDays(1).ToString("yyyy-MM-dd"));
                            break;
                        case 4://近半年
                            nowDate = Convert.ToDateTime(DateTime.Now.AddMonths(-6).AddDays(1).ToString("yyyy-MM-dd"));
                            break;
                        case 5://近一年
                            nowDate = Convert.ToDateTime(DateTime.Now.AddMonths(-12).AddDays(1).ToString("yyyy-MM-dd"));
                            break;
                        default:
                            break;
                    }
                    expression = expression.And(t => t.CreateDate <= DateTime.Now && t.CreateDate > nowDate);
                }

                // ComparePage converts the request pagination; page may be null, in which case
                // RecordCount later comes from the product service.
                var page = ConvertObject.ComparePage(data.Pagination);
                // Paging applies to log rows, not to distinct products, so one page can name the
                // same product several times.
                var dataSource = new CustomerApiLogBLL().GetEntitysByField(expression, page).ToList();
                // Distinct product IDs from this page of logs are used for a single ProductList
                // call, which avoids fetching a product once per view.
                List<string> idList = dataSource.Select(t => t.KeyData).Distinct().ToList();
                // No logs means a success with null Data; this early return leaves Costtime and
                // RecordCount unset.
                if (idList == null || idList.Count() == 0)
                {
                    result.Code = EnumCode.success;
                    result.Data = null;
                    return result;
                }

                // Platform is fixed to 1 for the product lookup.
                inputModel = new ReqProductList()
                {
                    ProductSearch = new ProductSearch()
                    {
                        ProductId = idList,
                        Platform = 1
                    }
                };


                Pagination paginationNew = new Pagination();
                // Copies the request pagination into a fresh object for the product service; it is
                // sent only when the client supplied pagination, otherwise the lookup is unpaged.
                CommonMethod.Mapper<Pagination, Pagination>(data.Pagination, ref paginationNew);
                inputModel.Pagination = data.Pagination == null ? null : paginationNew;

                ZJDataInfoV2 collectionService = new ZJDataInfoV2(client);
                var res = collectionService.ProductList(inputModel);
                result.Data = null;
                result.Msg = res?.Msg;
                result.Code = res.Code;
                // A failed product lookup passes its code and message straight back to the caller
                // with null Data.
                if (result.Code != EnumCode.success)
                {
                    return result;
                }
                if (res.Code == EnumCode.success)
                {
                    var storeDatas = new List<ResStoreProductList>();
                    var resData = res.Data;
                    // Output follows the order of the log rows, and each row keeps its own view
                    // time. Rows whose product was not returned by the service are dropped, so
                    // Data can be shorter than the page.
                    foreach (var item in dataSource)
                    {

                        ResStoreProductList storeData = new ResStoreProductList();
                        storeData.WinProduct = resData.FirstOrDefault(t => t.ProductId == item.KeyData);
                        storeData.CreateDate = item.CreateDate.ToString();
                        if (storeData.WinProduct != null)
                        {
                            storeDatas.Add(storeData);
                        }
                    }
                    result.Data = storeDatas;
                    // When paging was requested, RecordCount is the total number of log rows from
                    // the BLL page, not the number of products returned.
                    result.RecordCount = page != null ? page.records : res.RecordCount;
                }

                result.Msg = res?.Msg;
                result.Code = res.Code;
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                // On any exception the response is a generic failure with null Data; details go
                // only to the WARN log with the request JSON.
                result.Code = EnumCode.failed; ;
                result.Msg = "数据获取出错！";
                result.Data = null; ;
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message + "\tused {result.Costtime}\t");

            }
            return result;
        }

        /// <summary>
        /// 历史记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResBrowseHistory>> GetBrowseHistory(ReqBrowseProduct data)
        {
            // Returns the caller's browse history, with filtering and paging delegated to
            // StoreCollectionDataBLL.GetBrowseHistory.
            ResListEntity<List<ResBrowseHistory>> resDto = new ResListEntity<List<ResBrowseHistory>>().Create();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification();
            if (client.Code != EnumCode.success)
            {
                //验证用户状态
                resDto.Error(client);
                return resDto;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // Overwrites any CustomerId sent by the client with the verified account, so the
                // history query cannot reach another customer.
                data.CustomerId = user.CustomerId;
                var page = ConvertObject.ComparePage(data.Pagination);
                var result = new StoreCollectionDataBLL().GetBrowseHistory(data, page)
                    .ToList();
                resDto.Data = result;
                // RecordCount is the BLL's total row count when paging is used, otherwise the
                // number of rows returned.
                resDto.RecordCount = page != null ? page.records : result.Count();
                resDto.Code = EnumCode.success;
                resDto.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                // This method uses the two-argument WriteLog overload and logs only the method
                // name and exception message, not the request.
                Utils.WriteLog("used " + resDto.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " " + ex.Message, false);
                resDto.Error(client);
            }
            return resDto;
        }

        /// <summary>
        /// 客户端上传商品浏览记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity SaveCollectionLog(ReqCollectionModel data)
        {
            // Records product browse events sent by the client, either as a batch of
            // dictionary-keyed entries or as a single entry.
            ResEntity result = new ResEntity().Create();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification();
            // Unlike the other operations, only verify-code and token failures are rejected here;
            // any other non-success code still lets the upload proceed.
            if (client.Code == EnumCode.verifyCodeFailure || client.Code == EnumCode.tokenFailure)
            {
                //验证用户状态
                result.Error(client);
                return result;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                // AppId defaults to 11 and is passed by ref to ConvertToAppId, which derives it
                // from the client's AppId string.
                int? _appId = 11;
                CommonMethod.ConvertToAppId(client?.AppId, ref _appId);
                // With no DataValue, the request is treated as lists of classification, category,
                // gold type and tag IDs to be resolved through the collection dictionary.
                if (data.DataValue.IsEmpty())
                {
                    List<CollectionDataEntity> collectionDatas = new List<CollectionDataEntity>();
                    var keyDicPairs = new SCDataAnalysis().GetCollectionDicModels(null);
                    // If the dictionary is empty nothing is saved, yet the method still reports
                    // success.
                    if (keyDicPairs.IsNotEmptyDic())
                    {
                        // All four lists append to the same collectionDatas list, which is then
                        // saved in one call; the order of the calls only sets the order of the
                        // entries.
                        ConvertCollectModel(data.ClassificationId, keyDicPairs, _appId, user, ref collectionDatas);
                        ConvertCollectModel(data.CategoryItemId, keyDicPairs, _appId, user, ref collectionDatas);
                        ConvertCollectModel(data.GoldTypeItemId, keyDicPairs, _appId, user, ref collectionDatas);
                        ConvertCollectModel(data.TagItemId, keyDicPairs, _appId, user, ref collectionDatas);
                        new StoreCollectionDataBLL().SaveCollectionDataModel(collectionDatas);
                    }
                }
                else
                {
                    // A single entry is built by mapping matching properties from the request and
                    // then fixing DicId to 1 and the CustomerId to the verified account.
                    CollectionDataEntity collectionDataEntity = new CollectionDataEntity();
                    CommonMethod.Mapper(data, ref collectionDataEntity);
                    collectionDataEntity.DicId = 1;
                    collectionDataEntity.CustomerId = user.CustomerId;
                    // Only when the client AppId is "21" is the sub-customer set to the user's
                    // UserId; for other apps it keeps whatever the mapping copied from the
                    // request.
                    if (client.AppId == "21")
                    {
                        collectionDataEntity.CustomerSonId = user.UserId;
                    }
                    collectionDataEntity.AppId = _appId;
                    // With LogCollectMark on, the entry is not written to the database here but
                    // parked in Redis under a unique key for 20 minutes; Create is called first
                    // only on this path.
                    if (Config.GetValue("LogCollectMark").ToBool())
                    {
                        collectionDataEntity.Create();
                        // Key is RedisPrev plus "CollectDataList_" plus a new GUID, so concurrent
                        // uploads never overwrite each other.
                        string key = Config.GetValue("RedisPrev") + "CollectDataList_"+ Guid.NewGuid().ToString();//log操作专用
                        redisCache.WriteCache<CollectionDataEntity>(collectionDataEntity, key, DateTime.Now.AddMinutes(20));
                    }
                    else
                    {
                        // With LogCollectMark off, the entry is saved directly; the empty key
                        // argument is passed as it stands.
                        new StoreCollectionDataBLL().SaveEntity("", collectionDataEntity);
                    }

                }
                result.Msg = "数据处理成功";
                result.Code = EnumCode.success;
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                result.Code = EnumCode.failed; ;
                result.Msg = "数据存储出错！";
                // Exceptions are recorded through LogCommon as an Exception operation with the
                // method name, the request JSON and the message.
                LogCommon.GetRequestJson(2, OperationType.Exception, new StackTrace().GetFrame(0).GetMethod().Name ?? "", data.ToJson(), ex.Message ?? "");
            }
            return result;
        }

        /// <summary>
        /// 查看客户统计数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResCustomerAnalysisModel>> CustomerInfoAnalysis(ReqBrowseProduct data)
        {
            // Returns per-customer statistics for the caller, paged and sorted, from
            // CustomerApiLogBLL.GetCustomerAnalysis.
            ResListEntity<List<ResCustomerAnalysisModel>> result = new ResListEntity<List<ResCustomerAnalysisModel>>().Create();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification();
            if (client.Code != EnumCode.success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // A null request is replaced so that the CustomerId assignment below cannot fail.
                if (data == null)
                {
                    data = new ReqBrowseProduct();
                }
                // This ReqProductList is created but not passed to anything in this method.
                var inputModel = new ReqProductList();
                var user = TjCommon.GetUser(client);

                data.CustomerId = user.CustomerId;
                var customerApiLogBLL = new CustomerApiLogBLL();
                var pagination = data.Pagination;
                // Sort defaults apply only when the client sent pagination: CreateDate descending,
                // newest visits first. Without pagination the BLL gets a null page.
                if (pagination != null && pagination.Sidx.IsEmpty())
                {
                    pagination.Sidx = "CreateDate";
                }
                if (pagination != null && pagination.Sord.IsEmpty())
                {
                    pagination.Sord = "desc";
                }
                var page = ConvertObject.ComparePage(pagination);
                var customerApiLogs = customerApiLogBLL.GetCustomerAnalysis(data, page).ToList();

                // When the query returns no rows, Data and RecordCount are left as Create set them
                // while the response still reports success.
                if (customerApiLogs.IsNotEmptyList<ResCustomerAnalysisModel>())
                {
                    result.Data = customerApiLogs;
                    result.RecordCount = page != null ? page.records : customerApiLogs.Count();
                }
                result.Msg = "获取成功";
                result.Code = EnumCode.success;
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                result.Code = EnumCode.failed; ;
                result.Msg = "数据获取出错！";
                result.Data = null; ;
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message + "\tused {result.Costtime}\t");

            }
            return result;
        }

        /// <summary>
        /// 品类统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResCategoryAnalysisModel>> CategoryInfoAnalysis(ReqBrowseProduct data)
        {
            // Returns per-category view statistics for the caller from
            // CustomerApiLogBLL.GetCategoryAnalysis.
            ResListEntity<List<ResCategoryAnalysisModel>> result = new ResListEntity<List<ResCategoryAnalysisModel>>().Create();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification();
            if (client.Code != EnumCode.success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                if (data == null)
                {
                    data = new ReqBrowseProduct();
                }
                var inputModel = new ReqProductList();
                var user = TjCommon.GetUser(client);

                data.CustomerId = user.CustomerId;
                var customerApiLogBLL = new CustomerApiLogBLL();

                var pagination = data.Pagination;
                // Defaults to ascending SortCode, the column the export below labels as rank, when
                // the client sent pagination without a sort.
                if (pagination != null && pagination.Sidx.IsEmpty())
                {
                    pagination.Sidx = "SortCode";
                }
                if (pagination != null && pagination.Sord.IsEmpty())
                {
                    pagination.Sord = "asc";
                }
                var page = ConvertObject.ComparePage(pagination);
                var customerApiLogs = customerApiLogBLL.GetCategoryAnalysis(data, page).ToList();

                // Data is filled only when rows exist; an empty result is still a success.
                if (customerApiLogs != null && customerApiLogs.Count() > 0)
                {
                    result.Data = customerApiLogs;
                    result.RecordCount = page != null ? page.records : customerApiLogs.Count();
                }
                result.Msg = "获取成功";
                result.Code = EnumCode.success;
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                result.Code = EnumCode.failed; ;
                result.Msg = "数据获取出错！";
                result.Data = null; ;
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message + "\tused {result.Costtime}\t");

            }
            return result;
        }

        /// <summary>
        /// 单品统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResSingleItemAnalysisModel>> GetSingleItemAnalysis(ReqBrowseProduct data)
        {
            // Returns per-item view statistics for the caller from
            // CustomerApiLogBLL.GetSingleItemAnalysis; it follows the same pattern as
            // CategoryInfoAnalysis.
            ResListEntity<List<ResSingleItemAnalysisModel>> result = new ResListEntity<List<ResSingleItemAnalysisModel>>().Create();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification();
            if (client.Code != EnumCode.success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                if (data == null)
                {
                    data = new ReqBrowseProduct();
                }
                var inputModel = new ReqProductList();
                var user = TjCommon.GetUser(client);

                data.CustomerId = user.CustomerId;
                var customerApiLogBLL = new CustomerApiLogBLL();

                var pagination = data.Pagination;
                // Same default sort as the category statistics: ascending SortCode when pagination
                // is present.
                if (pagination != null && pagination.Sidx.IsEmpty())
                {
                    pagination.Sidx = "SortCode";
                }
                if (pagination != null && pagination.Sord.IsEmpty())
                {
                    pagination.Sord = "asc";
                }
                var page = ConvertObject.ComparePage(pagination);
                var customerApiLogs = customerApiLogBLL.GetSingleItemAnalysis(data, page).ToList();

                if (customerApiLogs != null && customerApiLogs.Count() > 0)
                {
                    result.Data = customerApiLogs;
                    result.RecordCount = page != null ? page.records : customerApiLogs.Count();
                }
                result.Msg = "获取成功";
                result.Code = EnumCode.success;
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                result.Code = EnumCode.failed; ;
                result.Msg = "数据获取出错！";
                result.Data = null; ;
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message + "\tused {result.Costtime}\t");

            }
            return result;
        }

        /// <summary>
        /// 导出文件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<string> GetAnalysisResultPath(ReqBrowseProduct data)
        {
            // Builds an Excel export of one of the three statistics, chosen by ShowType, uploads
            // it to OSS and returns its URL.
            ResValueEntity<string> result = new ResValueEntity<string>().Create();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification();
            if (client.Code != EnumCode.success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // Exports query with a null page, so every matching row is written, not just one
                // screen.
                data.CustomerId = user.CustomerId;
                var customerApiLogBLL = new CustomerApiLogBLL();
                var excelConfig = new ExcelConfig();
                // An empty stream is the signal for no file: it stays empty for a ShowType other
                // than 1 to 3, and for ShowType 1 with no rows.
                var ms = new MemoryStream();
                var fileClass = "";
                switch (data.ShowType)
                {
                    case 1://客户统计
                        var customerApiLogs = customerApiLogBLL.GetCustomerAnalysis(data, null).ToList();
                        var dt = DataHelper.ListToDataTable(customerApiLogs);
                        // Only the customer export checks for rows; the category and item exports
                        // build a workbook even from an empty list.
                        if (customerApiLogs.Count() > 0)
                        {
                            fileClass = "UserData";
                            excelConfig.Title = "客户数据导出";
                            excelConfig.TitleFont = "微软雅黑";
                            excelConfig.TitlePoint = 25;
                            excelConfig.IsAllSizeColumn = true;
                            // ColumnEntity lists which DataTable columns are exported and their
                            // header text, in column order.
                            List<ColumnModel> model = excelConfig.ColumnEntity = new List<ColumnModel>() { };
                            ColumnModel columnModel = new ColumnModel();
                            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "NickName", ExcelColumn = "昵称" });
                            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "ClerkNickName", ExcelColumn = "顾问" });
                            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Mobile", ExcelColumn = "手机号" });
                            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Pageviews", ExcelColumn = "浏览量" });
                            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "CreateDate", ExcelColumn = "访问时间" });
                            ms = ExcelHelper.ExportMemoryStream(dt, excelConfig);
                        }
                        break;
                    case 2://品类分析
                        var categoryApiLog = customerApiLogBLL.GetCategoryAnalysis(data, null).ToList();
                        var dt1 = DataHelper.ListToDataTable(categoryApiLog);
                        fileClass = "CategoryData";
                        excelConfig.Title = "品类数据导出";
                        excelConfig.TitleFont = "微软雅黑";
                        excelConfig.TitlePoint = 25;
                        excelConfig.IsAllSizeColumn = true;
                        List<ColumnModel> model1 = excelConfig.ColumnEntity = new List<ColumnModel>() { };
                        ColumnModel columnModel1 = new ColumnModel();
                        excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "MaterialCategory", ExcelColumn = "材质品类" });
                        excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Pageviews", ExcelColumn = "浏览量" });
                        excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "SortCode", ExcelColumn = "排名" });
                        ms = ExcelHelper.ExportMemoryStream(dt1, excelConfig);
                        break;
                    case 3://单品分析
                        var singleData = customerApiLogBLL.GetSingleItemAnalysis(data, null).ToList();
                        var singleDt = DataHelper.ListToDataTable(singleData);
                        fileClass = "SkuData";
                        excelConfig.Title = "单品数据导出";
                        excelConfig.TitleFont = "微软雅黑";
                        excelConfig.TitlePoint = 25;
                        excelConfig.IsAllSizeColumn = true;
                        List<ColumnModel> model2 = excelConfig.ColumnEntity = new List<ColumnModel>() { };
                        ColumnModel columnModel2 = new ColumnModel();
                        // Above 200 rows the picture is written as a plain text column next to the
                        // title; up to 200 rows it becomes an embedded image column with a set
                        // height and width.
                        if (singleData.Count > 200)
                        {
                            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Title", ExcelColumn = "标题" });
                            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "CoverPicture", ExcelColumn = "产品图片" });
                        }
                        else
                        {
                            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "CoverPicture", ExcelColumn = "产品图片", ColumnType = "Image", Height = 7, Width = 18 });
                        }

                        excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Pageviews", ExcelColumn = "浏览量" });
                        excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "SortCode", ExcelColumn = "排名" });
                        ms = ExcelHelper.ExportMemoryStream(singleDt, excelConfig);
                        break;
                    default:
                        break;
                }
                // Upload happens only when the exporter produced bytes.
                if (ms.Length > 0)
                {
                    using (MemoryStream mStream = ms)
                    {
                        // Rewinds the stream, because after the export its position is at the end
                        // and the upload would otherwise read nothing.
                        mStream.Seek(0, SeekOrigin.Begin);
                        AliOssStream aliOssStream = new AliOssStream()
                        {
                            stream = mStream,
                            ext = ".xls"
                        };
                        // File goes under AppWisdomStore/DataAnalysis/ plus the customer EnCode,
                        // named by export type and a yyMMddHHmmss timestamp, for example SkuData_
                        // followed by twelve digits.
                        var resAli = AliOssCode.PutObject(aliOssStream, "AppWisdomStore/DataAnalysis/" + user.CustomerEnCode, fileClass + "_" + DateTime.Now.ToString("yyMMddHHmmss"));
                        // An upload error leaves Data unset but the response still reports
                        // success.
                        if (resAli.error == 0)
                        {
                            var _url = resAli.url;
                            result.Data = _url;
                        }
                        ms.Close();
                    }
                }
                result.Msg = "获取成功";
                result.Code = EnumCode.success;
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                result.Code = EnumCode.failed; ;
                result.Msg = "数据获取出错！";
                result.Data = null;
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message + "\tused {result.Costtime}\t");

            }
            return result;
        }

        /// <summary>
        /// Exports the caller's valid orders for a date range to Excel on OSS; it verifies with
        /// Verification2 and has no catch block, so a date parse or query exception surfaces as a
        /// WCF fault.
        /// </summary>
        public ResValueEntity<string> GetValidOrderDetails(ReqValidOrderModel data)
        {
            ResValueEntity<string> result = new ResValueEntity<string>().Create();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification2();
            if (client.Code != EnumCode.success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            var user = TjCommon.GetUser(client);

            #region 验证时间
            // Both dates are required; a missing one returns an error before any query runs.
            if (String.IsNullOrEmpty(data.StartDate) || String.IsNullOrEmpty(data.EndDate))
            {
                result.Code = EnumCode.error;
                result.Msg = "请输入日期！";
                return result;
            }
            var StartDate = Convert.ToDateTime(data.StartDate).Date;
            // End is stretched to 23:59:59 of the end day so that day's orders are included.
            var EndDate = Convert.ToDateTime(data.EndDate).Date.AddDays(1).AddSeconds(-1);
            var timeSpan = EndDate - StartDate;
            // Worked example: start day D and end day D+179 give a span just under 180 days and
            // pass; end day D+180 gives about 180.99 days and is rejected.
            if (timeSpan.TotalDays > 180)
            {
                result.Code = EnumCode.error;
                result.Msg = "超出时间区间限制！";
                return result;
            }
            #endregion
            // Filters are passed to the BLL as JSON of an anonymous object holding the start, end
            // and CustomerId.
            var data1 = new StoreClientOrderTocBLL().GetValidOrderDetails(new { StartDate, EndDate, CustomerId = user.CustomerId }.ToJson(), null).ToList();
            var dt = DataHelper.ListToDataTable(data1);
            var excelConfig = new ExcelConfig();
            var ms = new MemoryStream();
            int recordCount = data1.Count();
            // Unlike the statistics exports, an empty result is reported as an error with the
            // message for no data.
            if (data1.Count() == 0)
            {
                result.Msg = "暂无数据";
                result.Code = EnumCode.error;
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
                return result;
            }
            // EnCode falls back to an empty string for the file name, while the title below embeds
            // UserName and EnCode as they are.
            string csmEnCode = user.EnCode ?? "";
            excelConfig.Title = $"智慧金店管理订单中心有效订单明细（导出版）-{user.UserName}({user.EnCode}) ";
            excelConfig.TitleFont = "微软雅黑";
            excelConfig.TitlePoint = 12;
            excelConfig.IsAllSizeColumn = true;
            List<ColumnModel> model1 = excelConfig.ColumnEntity = new List<ColumnModel>() { };
            ColumnModel columnModel1 = new ColumnModel();
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "OrderNo", ExcelColumn = "订单号" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "TotalPrice", ExcelColumn = "订单总金额" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "OrderNoToc", ExcelColumn = "商城订单号" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "ClerkNickName", ExcelColumn = "顾问" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "NickNameMobile", ExcelColumn = "昵称/手机号" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Title", ExcelColumn = "商品标题" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Barcode", ExcelColumn = "商品条码" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "CategoryName", ExcelColumn = "类名" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "GoldWeight", ExcelColumn = "克重" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Quantity", ExcelColumn = "数量" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "GoldPrice", ExcelColumn = "金价" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Fee", ExcelColumn = "基础工费" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "AddFee", ExcelColumn = "附加工费" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "TotalAddFee", ExcelColumn = "合计附加工费" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "CertificatePrice", ExcelColumn = "证书费" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "AccessoryFeePrice", ExcelColumn = "件工费" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "SellPrice", ExcelColumn = "销售价" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "ShopGoldPrice", ExcelColumn = "零售金价" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "ShopAddFee", ExcelColumn = "精品工费" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "ShopAccessoryFeePrice", ExcelColumn = "零售件工费" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "CostPrice", ExcelColumn = "成本价" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "CoverPicture", ExcelColumn = "封面图" });
            excelConfig.ColumnEntity.Add(new ColumnModel() { Column = "Description", ExcelColumn = "零售订单备注" });
            excelConfig.MergeTitle = 10;
            excelConfig.MergeColumn = 5;
            ms = ExcelHelper.ExportMemoryStream(dt, excelConfig);
            if (ms.Length > 0)
            {
                using (MemoryStream mStream = ms)
                {
                    mStream.Seek(0, SeekOrigin.Begin);
                    AliOssStream aliOssStream = new AliOssStream() { stream = mStream, ext = ".xls" };
                    // Same OSS folder as the analysis exports, but the file name is the user's
                    // EnCode plus a timestamp instead of an export type.
                    var resAli = AliOssCode.PutObject(aliOssStream, "AppWisdomStore/DataAnalysis/" + user.CustomerEnCode, $"{csmEnCode}_{DateTime.Now.ToString("yyMMddHHmmss")}");
                    if (resAli.error == 0)
                    {
                        var _url = resAli.url;
                        result.Data = _url;
                    }
                    ms.Close();
                }
            }
            result.Msg = "获取成功";
            result.Code = EnumCode.success;
            result.Costtime = CommonHelper.TimerEnd(stopwatch);
            return result;
        }

        /// <summary>
        /// 获取流水实时明细
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<object> GetWalletDetailPath(ReqAccountModel data)
        {
            // Returns the account balance log for a date range; the response object comes from
            // AccountServiceInfo and is not built here.
            ResEntity<object> resEntity = new ResEntity<object>();
            VerificationHelp help = new VerificationHelp();
            client = help.Verification2();
            if (client.Code != EnumCode.success)
            {
                resEntity.Error(client);
                return resEntity;
            }
            // The service is constructed before the date check, so it exists even for requests
            // rejected below.
            AccountServiceInfo accountServiceInfo = new AccountServiceInfo(client);
            Stopwatch stopwatch = CommonHelper.TimerStart();
            if (String.IsNullOrEmpty(data.StartDate) || String.IsNullOrEmpty(data.EndDate))
            {
                resEntity.Code = EnumCode.error;
                resEntity.Msg = "请输入日期！";
                return resEntity;
            }
            var StartDate = Convert.ToDateTime(data.StartDate).Date;
            // Same whole-day range as the order export: the start day's midnight to 23:59:59 on
            // the end day, with no limit on span.
            var EndDate = Convert.ToDateTime(data.EndDate).Date.AddDays(1).AddSeconds(-1);
            // The request is rebuilt with only the normalized dates as yyyy-MM-dd HH:mm:ss
            // strings, so any other fields the client sent are dropped.
            data = new ReqAccountModel() { StartDate = StartDate.ToString("yyyy-MM-dd HH:mm:ss"), EndDate = EndDate.ToString("yyyy-MM-dd HH:mm:ss") };
            resEntity = accountServiceInfo.GetAccountBalanceLog(data, client);
            // Costtime is set on whatever GetAccountBalanceLog returns, success or not.
            resEntity.Costtime = CommonHelper.TimerEnd(stopwatch);
            return resEntity;
        }

        /// <summary>转入Collection
        /// 
        /// </summary>
        /// <param name="list"></param>
        /// <param name="keyDicPairs"></param>
        /// <param name="appId"></param>
        /// <param name="user"></param>
        /// <param name="collectionDataEntities"></param>
        private void ConvertCollectModel(List<string> list, Dictionary<int?, string> keyDicPairs, int? appId, ClientEntity user, ref List<CollectionDataEntity> collectionDataEntities)
        {
            // Turns each ID string into a CollectionDataEntity with its dictionary key; strings
            // with no dictionary match are skipped, and a null or empty list adds nothing.
            if (list.IsNotEmptyList())
            {
                // The sub-customer is the user's UserId only for AppId 11; other apps get an empty
                // string.
                var customerId = 11 == appId ? user.UserId : "";
                foreach (var item in list)
                {
                    int? _key = null;
                    GetKeyForDic(keyDicPairs, item, ref _key);
                    if (_key.HasValue)
                    {
                        // Entries are appended to the caller's list, which is why all four calls
                        // in SaveCollectionLog build one shared batch.
                        collectionDataEntities.Add(new CollectionDataEntity()
                        {
                            DicId = _key,
                            AppId = appId,
                            CustomerId = user.CustomerId,
                            CustomerSonId = customerId
                        });
                    }

                }
            }

        }

        /// <summary>
        /// Finds the first dictionary entry whose text contains searchVal as a substring, so the
        /// match depends on enumeration order. When nothing matches, FirstOrDefault returns a pair
        /// with a null key, the IsNotEmpty check fails and _key keeps its incoming value.
        /// </summary>
        private void GetKeyForDic(Dictionary<int?, string> keyDicPairs, string searchVal, ref int? _key)
        {
            var keyValuePair = keyDicPairs.Where(t => t.Value.Contains(searchVal)).FirstOrDefault();
            if (keyValuePair.Key.IsNotEmpty())
                _key = keyValuePair.Key;
        }

    }
}
