/*
 * Serves a store mini-program with guide articles, consumer tags, store customers, advisers and
 * offline coupon activities. Every public method has the same shape: it builds an empty response,
 * runs Verification2 and returns that error when Code is nonzero, starts a timer, does its work
 * inside try/catch and records the elapsed time in Costtime. Caught exceptions become res.Error,
 * with the request serialized to JSON appended to the message. Most methods find the caller's
 * store through TjCommon.GetUser(client) and filter every query by its CustomerId. Article browse,
 * like and share counts are buffered in Redis, one key per article, and written to the database
 * once a buffer is over an hour old.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;


namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// WCF copies exception details into the fault for any exception that escapes a method. Most
    /// methods here catch their own exceptions and report them through the response object instead.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class SuperClientService : ISuperClientService
    {
        //redis
        public static IStackCache redisCache;
        //客户(消费者)表
        public static ClientConsumerMainIBLL consumerMainBLL;
        /// <summary>
        /// These static business-logic objects and the cache handle above are shared by every
        /// instance of the service in the process. The constructor creates each one only while it
        /// is still null, so later instances reuse them.
        /// </summary>
        public static ClientCustomerClerkIBLL customerClerkBLL;
        public static ConsumerTagMainIBLL consumerTagMainBLL;

        /// <summary>
        /// Empty operation. It returns without touching the cache, the database or verification.
        /// </summary>
        public void DoWork() { }

        /// <summary>
        /// Holds the verification result for the running call. Every public method assigns it
        /// first, then passes it on to TjCommon.GetUser, ZJCommonInfo, ZJOrderInfoV2,
        /// ConvertMethodV2 and StoreCommon.GetLinkSuffix for the rest of its body.
        /// </summary>
        RequestHead<ClientEntity> client;
        public SuperClientService()
        {
            // Each lazy assignment runs only while its static is null. The first instance
            // therefore builds the cache handle and the three business-logic objects, and later
            // instances leave them alone.
            if (redisCache == null) redisCache = CacheFactory.StackCaChe();
            if (consumerMainBLL == null) consumerMainBLL = new ClientConsumerMainBLL();
            if (customerClerkBLL == null) customerClerkBLL = new ClientCustomerClerkBLL();
            if (consumerTagMainBLL == null) consumerTagMainBLL = new ConsumerTagMainBLL();
        }

        #region 广告推广
        #region 获取门店小程序类别
        /// <summary>
        /// 获取门店小程序类别
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResListEntity<List<ResShopAdCategory>> ShopAdCategoryList(ReqShopAdCategory data)
        {
            ResListEntity<List<ResShopAdCategory>> res = new ResListEntity<List<ResShopAdCategory>>().Create();
            // Verification2 authenticates the request, and a nonzero Code means it failed. Its
            // error is copied into the response before the timer starts, so no elapsed time is
            // measured on this path.
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                var resList = new List<ResShopAdCategory>();
                StoreShopAdCategoryBLL categoryBLL = new StoreShopAdCategoryBLL();

                // A ChannelId of 0 is treated as not supplied, so the category query falls back to
                // channel 1. The fallback is written back into data, so it also shows in the JSON
                // appended to any error.
                if (data.ChannelId == 0)
                {
                    data.ChannelId = 1;//默认1
                }
                // The categories are filtered by channel through a JSON query, then sorted
                // ascending by SortCode in memory. The response order therefore comes from this
                // sort and not from the store's order.
                var list = categoryBLL.GetList(new { ChannelId = data.ChannelId }.ToJson()).ToList().OrderBy(x => x.SortCode);
                string aliossUrl = Config.GetValue("aliossUrl");
                foreach (var item in list)
                {
                    ResShopAdCategory model = new ResShopAdCategory();
                    // Only the fixed storage prefix is swapped for the configured aliossUrl. Any
                    // other URL passes through unchanged. A null CategoryPictureUrl makes Replace
                    // throw, and the catch below then turns the whole call into an error response.
                    model.CategoryPictureUrl = item.CategoryPictureUrl.Replace("http://media-bucket.oss.example/", aliossUrl);
                    model.CategoryTitle = item.CategoryTitle;
                    model.ShopAdCategoryId = item.ShopAdCategoryId;
                    model.SubTitle = item.SubTitle;

                    resList.Add(model);
                }
                res.Data = resList;
                res.Code = EnumCode.Success;
                res.Costtime = CommonHelper.TimerEnd(watch);
            }
            catch (Exception ex)
            {
                // The message combines the original exception text with the serialized request.
                // The method name comes from reflection, so it still matches if this code is moved
                // into another method.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion

        #region 获取导购文章列表
        /// <summary>
        /// 获取导购文章列表
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<List<ResShopAdDetailModel>> GetShopAdDetailModelList(ReqShopAdDetailList data)
        {
            ResEntity<List<ResShopAdDetailModel>> res = new ResEntity<List<ResShopAdDetailModel>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                var user = TjCommon.GetUser(client);
                // Paging is required here, unlike the tag and customer lists. A request with no
                // Pagination object gets a Fail code straight away, before any category or article
                // query runs.
                if (data.Pagination == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "分页不能为空";
                    return res;
                }

                // An empty sort column defaults to ModifyDate and an empty sort direction to DESC.
                // These defaults are written into the caller's object before ComparePage converts
                // it.
                if (data.Pagination.Sidx.IsEmpty())
                {
                    data.Pagination.Sidx = "ModifyDate";
                }
                if (data.Pagination.Sord.IsEmpty())
                {
                    data.Pagination.Sord = "DESC";
                }
                // ComparePage turns the request paging into the internal pagination type. Its
                // result may be null or carry an empty sidx, which the next check covers by
                // falling back to CreateDate.
                var pagination = ConvertObject.ComparePage(data.Pagination);
                if (pagination != null && pagination.sidx.IsEmpty())
                {
                    //将排序修改为创建时间倒序
                    pagination.sidx = "CreateDate";
                }

                StoreShopAdCategoryBLL categoryBLL = new StoreShopAdCategoryBLL();
                StoreShopAdDetailBLL detailBLL = new StoreShopAdDetailBLL();

                // The category must still exist. When a lookup by ShopAdCategoryId returns
                // nothing, the call returns Fail with null Data and reports the category as no
                // longer valid, and no articles are read.
                var isvalid = categoryBLL.GetList(new { ShopAdCategoryId = data.ShopAdCategoryId }.ToJson()).ToList().IsNotEmptyList();
                if (!isvalid)
                {
                    res.Data = null;
                    res.Code = EnumCode.Fail;
                    res.Msg = "该类别已失效！";
                    return res;
                }

                // The article query is filtered by category, FuncType, KeyWords and ChannelId and
                // is paged by pagination. Each returned item is then changed in place by the loop
                // below.
                var resList = detailBLL.GetShopAdDetailModelList(new { ShopAdCategoryId = data.ShopAdCategoryId, data.FuncType, data.KeyWords, data.ChannelId }.ToJson(), pagination);
                var newList = new List<ResShopAdDetailModel>();
                string userCenterUrl = Config.GetValue("UserCenterUrl");
                foreach (var item in resList)
                {
                    // The key format must match the one used in ShopAdDetail and
                    // InsertShopAdDetailInteraction. All three read and flush the same per-article
                    // buffer.
                    var key = "ToolWcfService_SuperClient_ShopAdDetail:" + item.ShopAdDetailId;
                    var redisModel = redisCache.GetCache<ShopAdDetailRedisModel>(key);
                    // Counts still waiting in Redis are added to the stored ones, so readers see
                    // live figures. For example, a stored VP of 10 plus a buffered BrowseCount of
                    // 3 is returned as 13.
                    if (redisModel.IsNotEmpty())
                    {
                        item.VP += redisModel.BrowseCount;
                        item.Likes += redisModel.LikeCount;
                        item.Shares += redisModel.SharesCount;
                        // A buffer whose RedisTime is more than an hour old is written to the
                        // database through SaveInteraction and then deleted. The counts already
                        // added above stay in the response, and the next interaction starts a new
                        // buffer.
                        if (redisModel.RedisTime.Value.AddHours(1) < DateTime.Now)
                        {
                            new StoreShopAdDetailBLL().SaveInteraction(item.ShopAdDetailId, redisModel);
                            redisCache.RemoveCache(key);
                        }
                    }

                    // BrowseUrl is built from the configured UserCenterUrl, the store's
                    // CustomerEnCode, a TutorialDetail segment and the article id. The query
                    // string comes from GetLinkSuffix for the current client.
                    item.BrowseUrl = userCenterUrl + "/" + user.CustomerEnCode + "/TutorialDetail/" + item.ShopAdDetailId + "?" + Common.StoreCommon.GetLinkSuffix(client);

                    newList.Add(item);
                }
                res.Data = newList.ToList();
                // The total uses pagination.records when a pagination object exists and its
                // records value is not empty. Otherwise it falls back to the number of articles
                // returned by the query.
                res.RecordCount = pagination == null || pagination.records.IsEmpty() ? resList.Count() : pagination.records;
                res.Code = EnumCode.Success;
                res.Costtime = CommonHelper.TimerEnd(watch);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion

        #region 获取导购文章详情
        /// <summary>
        /// 获取导购文章详情
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResShopAdDetailModel> ShopAdDetail(ReqShopAdDetail data)
        {
            ResEntity<ResShopAdDetailModel> res = new ResEntity<ResShopAdDetailModel>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                // A missing ShopAdDetailId returns Fail before the timer result is stored.
                // Costtime is only filled on the paths that reach the end of the method.
                if (data.ShopAdDetailId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "编号不能为空";
                    return res;
                }

                StoreShopAdDetailBLL detailBLL = new StoreShopAdDetailBLL();
                var entity = detailBLL.GetEntity(data.ShopAdDetailId);
                ResShopAdDetailModel model = new ResShopAdDetailModel();
                // When no article matches the id, the call still returns Success with an empty
                // model, not null Data. Callers therefore cannot tell a missing article apart by
                // the code alone.
                if (entity != null)
                {
                    // CommonMethod.Mapper copies the entity's values onto the response model
                    // passed by reference. The URL and the live counters are then filled in on top
                    // of the mapped values.
                    CommonMethod.Mapper(entity, ref model);
                    string userCenterUrl = Config.GetValue("UserCenterUrl");
                    // The store code comes from client.Data.CustomerEnCode directly, where the
                    // list method uses TjCommon.GetUser. The path and suffix otherwise match the
                    // BrowseUrl built in GetShopAdDetailModelList.
                    model.BrowseUrl = userCenterUrl + "/" + client.Data.CustomerEnCode + "/TutorialDetail/" + data.ShopAdDetailId + "?" + Common.StoreCommon.GetLinkSuffix(client);
                    var key = "ToolWcfService_SuperClient_ShopAdDetail:" + model.ShopAdDetailId;
                    var redisModel = redisCache.GetCache<ShopAdDetailRedisModel>(key);
                    // This is the same merge-and-flush step as in the list method. Buffered counts
                    // are added to the model, and a buffer older than an hour is persisted and its
                    // key removed.
                    if (redisModel.IsNotEmpty())
                    {
                        model.VP += redisModel.BrowseCount;
                        model.Likes += redisModel.LikeCount;
                        model.Shares += redisModel.SharesCount;
                        if (redisModel.RedisTime.Value.AddHours(1) < DateTime.Now)
                        {
                            new StoreShopAdDetailBLL().SaveInteraction(model.ShopAdDetailId, redisModel);
                            redisCache.RemoveCache(key);
                        }
                    }

                }
                res.Data = model;
                res.Code = EnumCode.Success;
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Costtime is recorded after the try/catch, so both the success path and the exception
            // path carry the elapsed time.
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 消费者互动操作
        /// <summary>
        /// 消费者互动操作
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResValueEntity<bool> InsertShopAdDetailInteraction(ShopAdDetailInteraction data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                // The buffer key is per article and shared with the two read methods above. A
                // missing or empty cache entry starts a fresh buffer object with zero counts.
                var key = "ToolWcfService_SuperClient_ShopAdDetail:" + data.ShopAdDetailId;
                var model = redisCache.GetCache<ShopAdDetailRedisModel>(key);
                if (model.IsEmpty())
                {
                    model = new ShopAdDetailRedisModel();
                }
                // InteractionType 1 adds a browse, 2 a like and 3 a share. Any other value changes
                // no counter, but the buffer is still stamped and written back below.
                switch (data.InteractionType)
                {
                    case 1:
                        model.BrowseCount++;//浏览次数
                        break;
                    case 2:
                        model.LikeCount++;//点赞数
                        break;
                    case 3:
                        model.SharesCount++;//分享数
                        break;
                }
                // RedisTime is set only when it is empty, so it marks the first interaction since
                // the last flush. It is the start of the one-hour window, not the time of the
                // latest interaction.
                if (model.RedisTime.IsEmpty())
                {
                    model.RedisTime = DateTime.Now;
                }
                // Example: the first browse at time T stores BrowseCount 1 with RedisTime T, and
                // later calls keep adding to it. The first call after T plus one hour persists all
                // counts, including its own, through SaveInteraction and deletes the key.
                if (model.RedisTime.Value.AddHours(1) < DateTime.Now)
                {
                    new StoreShopAdDetailBLL().SaveInteraction(data.ShopAdDetailId, model);
                    redisCache.RemoveCache(key);
                }
                else
                {
                    // Within the window the updated counts are stored again with WriteCacheNoTime.
                    // The next reader or interaction sees the running totals.
                    redisCache.WriteCacheNoTime(model, key);
                }

                // Success is reported through Msg and Data = true. Both the flush path and the
                // write-back path end here.
                res.Msg = "操作成功！";
                res.Data = true;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }

        #endregion
        #endregion

        #region 门店小程序标签
        #region 获取门店的标签树形结构
        /// <summary>
        /// 获取门店的标签树形结构
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResListEntity<List<ResConsumerTagMainList>> GetConsumerTagMainList(ReqConsumerModel data)
        {
            ResListEntity<List<ResConsumerTagMainList>> res = new ResListEntity<List<ResConsumerTagMainList>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                var user = TjCommon.GetUser(client);
                #region 获取分页
                // The null-conditional reads Pagination only when data is present. ComparePage may
                // then return null, and the record count below allows for that.
                var pagination = ConvertObject.ComparePage(data?.Pagination);
                #endregion
                // The tag query is scoped to the caller's store and also filters by tag id, search
                // text and CustomizationMark. The results are copied into a new list so entries
                // can be removed in place.
                var list = new List<ResConsumerTagMainList>(consumerTagMainBLL.GetTagPageList(new { customerId = user.CustomerId, data?.ConsumerTagMainId, data.SearchString, data.CustomizationMark }.ToJson(), pagination));
                //业务员小程序不显示未标记标签
                if (data.WorkScene.IsNotEmpty() && data.WorkScene == 1)
                {
                    // When WorkScene is 1, the system's unmarked tag is taken out of the result
                    // after paging. RecordCount still comes from pagination.records and can
                    // therefore be one higher than the entries returned.
                    list.RemoveAll(t => t.ConsumerTagMainId == EnumSysConsumerTag.UnmarkedTag);
                }
                res.Data = list;
                // The total comes from pagination.records when a pagination object exists.
                // Otherwise it is the list count after any unmarked tag has been removed.
                res.RecordCount = pagination.IsNotEmpty() ? pagination.records : list.Count();
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 获取门店用户列表
        /// <summary>
        /// 获取门店用户列表
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResListEntity<List<ResConsumerMainModel>> GetConsumerMainList(ReqConsumerModel data)
        {
            ResListEntity<List<ResConsumerMainModel>> res = new ResListEntity<List<ResConsumerMainModel>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                var user = TjCommon.GetUser(client);
                #region 获取分页
                var pagination = ConvertObject.ComparePage(data?.Pagination);
                #endregion
                // When a tag id is given, it is checked against the system tag list. A match
                // copies that tag's SystemMark into the request, so the customer query below can
                // tell system tags from custom ones.
                if (data != null && data.ConsumerTagMainId.IsNotEmpty())
                {
                    // GetSysConsumerTagList is read through a ZJCommonInfo built for this client.
                    // FirstOrDefault yields null when the id is not a system tag, and SystemMark
                    // then keeps whatever the caller sent.
                    var info = new ZJCommonInfo(client).GetSysConsumerTagList().FirstOrDefault(t => t.ConsumerTagMainId == data.ConsumerTagMainId);//系统标签列表
                    if (info.IsNotEmpty())
                    {
                        data.SystemMark = info.SystemMark.ToInt();
                    }
                }
                // The consumer query is scoped to the store and passes the tag id, search text and
                // resolved system mark as JSON. Paging is applied by the business-logic layer
                // through pagination.
                var list = new List<ResConsumerMainModel>(consumerTagMainBLL.GetConsumerMainPageList(new { customerId = user.CustomerId, data?.ConsumerTagMainId, data.SearchString, systemMark = data?.SystemMark }.ToJson(), pagination));
                res.Data = list;
                res.RecordCount = pagination.IsNotEmpty() ? pagination.records : list.Count();
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 获取门店指定标签详情
        /// <summary>
        /// 获取门店指定标签详情
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResConsumerTagMain> GetConsumerTagMainModel(ReqConsumerModel data)
        {
            ResEntity<ResConsumerTagMain> res = new ResEntity<ResConsumerTagMain>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                var user = TjCommon.GetUser(client);
                #region 验证
                // An empty tag id is rejected with a tag-does-not-exist message and null Data.
                // Costtime is not filled on this early return.
                if (data.ConsumerTagMainId.IsEmpty())
                {
                    res.Msg = "标签不存在!";
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    return res;
                }
                #endregion
                // Passing null paging asks for an unpaged query filtered by store and tag id.
                // FirstOrDefault returns null when nothing matches, and that null is still
                // returned with a Success code.
                var info = new List<ResConsumerTagMain>(consumerTagMainBLL.GetTagMainPageList(new { customerId = user.CustomerId, tagId = data.ConsumerTagMainId }.ToJson(), null)).FirstOrDefault();

                res.Data = info;
                res.Msg = "获取成功!";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region  新增或修改标签
        /// <summary>
        /// 新增或修改标签
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity EidtConsumerTagMain(ReqConsumerTagMainModel data)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                // The success message is set before validation starts. Each failure path below
                // overwrites it, and the delete path replaces it with its own message.
                res.Msg = "保存成功!";
                var user = TjCommon.GetUser(client);
                #region 验证
                //基础验证
                ConsumerTagMainEntity entity;
                if (data != null && data.ConsumerTagMainId.IsNotEmpty())
                {
                    // An existing tag id must load an entity. A missing tag fails, and a tag whose
                    // SystemMark is 1 is a system tag that cannot be edited or deleted, so both
                    // return before any change.
                    entity = consumerTagMainBLL.GetEntity(data.ConsumerTagMainId);
                    if (entity.IsEmpty())
                    {
                        res.Msg = "标签不存在!";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    else
                    {
                        //系统标签不可编辑
                        if (entity.SystemMark == 1)
                        {
                            res.Msg = "系统标签不可编辑!";
                            res.Costtime = CommonHelper.TimerEnd(watch);
                            res.Code = EnumCode.Fail;
                            return res;
                        }
                    }
                }
                // Deletion needs both DeleteMark 1 and a tag id. It hands the whole request to
                // RemoveBatch and returns early, skipping the name checks and the cache removal
                // done after saving.
                if (data.DeleteMark == 1 && data.ConsumerTagMainId.IsNotEmpty())
                {
                    //删除
                    res.Msg = "删除成功!";
                    consumerTagMainBLL.RemoveBatch(data);
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                // A name is only optional when an existing tag id is given. Brand-new tags must
                // always carry TagMainName.
                if (data.TagMainName.IsEmpty() && data.ConsumerTagMainId.IsEmpty())
                {
                    res.Msg = "标签名称不能为空!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // The 50 limit counts bytes in Encoding.Default, not characters. Characters that
                // take more than one byte in that encoding use up the limit faster.
                if (data.TagMainName.IsNotEmpty() && Encoding.Default.GetBytes(data.TagMainName).Length > 50)
                {
                    res.Msg = "标签名称不能超过50个字符";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                string queryJson = "";
                // With a tag id, the request either renames the tag or assigns consumers to it, so
                // it needs at least a non-blank name or a non-empty ConsumerMainIds. The later
                // lookup is then by id and store.
                if (data.ConsumerTagMainId.IsNotEmpty())
                {
                    //ID不为空的话，则是设置客户的标签
                    if (!data.ConsumerMainIds.IsNotEmptyList() && !data.TagMainName.Trim().IsNotEmpty())
                    {
                        res.Msg = "标签名称不能为空!";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    // The duplicate-name check counts tags in this store with the requested name.
                    // It fails only when more than one matches, since a single match may be the
                    // tag being renamed.
                    if (data.TagMainName.IsNotEmpty())
                    {
                        //控制名称不能重复
                        queryJson = new { TagMainName = data.TagMainName, customerId = user.CustomerId }.ToJson();
                        var names = new List<ConsumerTagMainEntity>(consumerTagMainBLL.GetPageList(null, queryJson));
                        if (names.Count() > 1)
                        {
                            res.Msg = "标签名称已存在，不能重复设置!";
                            res.Costtime = CommonHelper.TimerEnd(watch);
                            res.Code = EnumCode.Fail;
                            return res;
                        }
                    }
                    // Once the name checks pass, the query is rebuilt to fetch the tag by its own
                    // id within the store. That tag is the entity that gets updated and saved.
                    queryJson = new { consumerTagMainId = data?.ConsumerTagMainId, customerId = user.CustomerId }.ToJson();
                }
                else
                {
                    if (data.TagMainName.IsEmpty())
                    {
                        res.Msg = "标签名称不能为空!";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    // Without a tag id the lookup is by store and name. An existing tag with that
                    // name is picked up and updated instead of a second tag with the same name
                    // being created.
                    queryJson = new { customerId = user.CustomerId, TagMainName = data.TagMainName }.ToJson();
                }
                #endregion
                entity = new List<ConsumerTagMainEntity>(consumerTagMainBLL.GetPageList(null, queryJson)).FirstOrDefault();
                // When an existing tag is found, a new name or a changed ShowMark is written onto
                // it. A request that only lists consumers keeps the tag as it is, and a request
                // with neither returns Fail with a no-change message.
                if (entity != null || data.ConsumerTagMainId.IsNotEmpty())
                {
                    //1.标签名称都不能为空
                    if (data.TagMainName.IsNotEmpty() && (entity.TagMainName != data.TagMainName || entity.ShowMark != data.ShowMark))
                    {
                        entity.TagMainName = data.TagMainName;
                        entity.ShowMark = data.ShowMark;
                    }
                    else if (data.ConsumerMainIds.IsNotEmptyList())
                    {
                        //2.或有客户(至少1位客户)
                    }
                    else
                    {
                        res.Msg = "保存成功，标签无变动!";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                }
                else
                {
                    //检查数量上限
                    var tags = new ZJCommonInfo(client).GetConsumerTagColorList(null, client);
                    // Brand-new tags are capped per store. The current count comes from the
                    // colour-tagged list, so a store that already has 200 or more entries gets
                    // Fail and nothing is created.
                    if (tags.IsNotEmptyList() && tags.Count >= 200)
                    {
                        res.Msg = "标签数量已达上限，请先删除部分标签后再新增!";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    // The new entity takes the caller's store id, name and ShowMark. It is saved
                    // together with any ConsumerMainIds by SaveBatch below.
                    entity = new ConsumerTagMainEntity()
                    {
                        CustomerId = user.CustomerId,
                        TagMainName = data?.TagMainName,
                        ShowMark = data?.ShowMark
                    };
                }
                // SaveBatch receives the tag and the consumer ids together, so a new tag and its
                // first members go through one call. An edited tag with only consumer ids goes
                // through the same call.
                consumerTagMainBLL.SaveBatch(entity, data.ConsumerMainIds);
                // The colour tag list for this store is cached under a key built from
                // CustomerEnCode. It is removed here so later reads in ZJCommonInfo do not return
                // the list from before this save.
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetConsumerTagColorList_" + user.CustomerEnCode);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 移除标签
        /// <summary>
        /// 移除标签
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity RemoveConsumerTag(ReqConsumerTagMainModel data)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                #region 验证
                var user = TjCommon.GetUser(client);
                // Removal always needs a tag id. Without it the call fails before the store id is
                // filled in.
                if (data.ConsumerTagMainId.IsEmpty())
                {
                    res.Msg = "标签不存在!";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // Normally at least one consumer must be chosen. DeleteMark 1 lifts that rule, so
                // the whole request, consumers or not, is handed to RemoveBatch.
                if (!data.ConsumerMainIds.IsNotEmptyList() && data.DeleteMark != 1)
                {
                    res.Msg = "请选择要移除的用户!";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // When the caller sends no CustomerId, the caller's own store is used. RemoveBatch
                // then works on that store's tag links.
                if (data.CustomerId.IsEmpty())
                {
                    data.CustomerId = user.CustomerId;
                }
                #endregion
                consumerTagMainBLL.RemoveBatch(data);
                res.Msg = "操作成功";
                // The colour tag list cache for this store is cleared after removal, as in the
                // edit method. The request and result message are then written to the log under
                // this method's name.
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetConsumerTagColorList_" + user.CustomerEnCode);
                Utils.WriteLog(data.ToJson(), new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, res.Msg);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion
        #endregion

        #region 门店小程序客户
        #region 获取门店的客户列表
        /// <summary>
        /// 获取门店的客户列表
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<List<ResConsumerMainModel>> GetResConsumerList(ReqConsumerModel data)
        {
            ResEntity<List<ResConsumerMainModel>> res = new ResEntity<List<ResConsumerMainModel>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            // The user is resolved before the try block here. An exception from TjCommon.GetUser
            // therefore escapes the method instead of being turned into an error response.
            var user = TjCommon.GetUser(client);
            try
            {
                #region 获取分页
                var pagination = ConvertObject.ComparePage(data?.Pagination);
                #endregion
                // The store's colour tag list is loaded once and passed to ResToConsumerMainModel.
                // Each customer in the page is converted with the same list.
                var tags = new ZJCommonInfo(client).GetConsumerTagColorList(null, client);
                // The customer query can include or exclude a tag (ConsumerTagMainId and
                // OutConsumerTagMainId), filter by adviser and search text, and is paged by
                // pagination.
                var list = consumerTagMainBLL.GetConsumerNoTagPageList(new { customerId = user.CustomerId, data.CustomerClerkId, data.OutConsumerTagMainId, data.ConsumerTagMainId, data.SearchString }.ToJson(), pagination).ResToConsumerMainModel(tags).ToList();
                res.Data = list;
                res.RecordCount = pagination.IsNotEmpty() ? pagination.records : list.Count();
                res.Msg = "获取成功!";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 获取门店客户详情
        /// <summary>
        /// 获取门店客户详情
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResConsumerMainModel> GetResConsumerMainModel(ReqConsumerModel data)
        {
            ResEntity<ResConsumerMainModel> res = new ResEntity<ResConsumerMainModel>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            var user = TjCommon.GetUser(client);
            try
            {
                //UniqueId表示微信用户的OpenID,如果发现contomerID是没有的,那么就根据UniqueID去new一个contomerID
                if (data.UniqueId.IsNotEmpty() && data.ConsumerMainId.IsEmpty())
                {
                    // This block runs only when the caller sends a UniqueId but no ConsumerMainId.
                    // It finds or creates the consumer for that UniqueId and stores the resulting
                    // id back into data.
                    var uniqueId = data.UniqueId;
                    // string.Intern returns one shared instance for equal strings in the process.
                    // Locking on it makes concurrent calls with the same UniqueId in this process
                    // run the lookup-or-create step one at a time.
                    lock (string.Intern(uniqueId))
                    {
                        //做并发处理,仍然需要考虑微信用户的数据在db没有的情况下,如何保证并发的正常,目前解决的是微信用户在db存在的情况
                        var UniqueIdKey = "SuperClientService_GetResConsumerMainModel_UniqueId_" + uniqueId;

                        // The Redis key is a cross-process marker with a one-minute expiry. If
                        // another call already set it, this call waits 60 milliseconds before
                        // looking up the consumer; otherwise it writes the marker itself.
                        if (redisCache.GetCache<string>(UniqueIdKey).IsNotEmpty())
                        {
                            Thread.Sleep(60);
                        }
                        else
                        {
                            //加锁
                            redisCache.WriteCache(uniqueId, UniqueIdKey, DateTime.Now.AddMinutes(1));
                        }

                        //虽然通过下面这一行的重新赋值,可以解决并发后,uniqueID在db中存在,但是accountId在数据库中没有值的问题
                        ClientConsumerMainEntity itemEntity = consumerMainBLL.GetEntityByQuery(new { uniqueId = uniqueId }.ToJson());
                        // The id of an existing consumer is taken straight from the lookup. It is
                        // null when no row matches the UniqueId.
                        data.ConsumerMainId = itemEntity?.ConsumerMainId;
                        // A new consumer is created when no row exists or the row has no id. The
                        // record has a default nickname, OpenId set to the UniqueId and, when it
                        // can be resolved, the store's app id.
                        if (itemEntity.IsEmpty() || itemEntity.ConsumerMainId.IsEmpty())
                        {
                            //根据微信uniqueId,保存ToolWcfService_ClientConsumerMain表的Info
                            //保存一个用户的基本信息
                            var zJCommonInfo = new ZJCommonInfo(client);
                            itemEntity = new ClientConsumerMainEntity();
                            var appInfoR = zJCommonInfo.GetCustomerAPPMainModel(new StoreBaseEntity() { CustomerId = user.CustomerId });//这里获取到customerAppExpandId
                            if (appInfoR.Code == EnumCode.Success && appInfoR.Data != null) itemEntity.CustomerAPPExpandId = appInfoR.Data?.APPMainId;
                            itemEntity.NickName = "微信用户";
                            itemEntity.OpenId = uniqueId;
                            // SaveEntity is called with an empty key and does not return the new
                            // id. The next lookup by UniqueId reads it back.
                            consumerMainBLL.SaveEntity("", itemEntity);
                            //保存之后回去重新get一遍
                            var nowEntity = consumerMainBLL.GetEntityByQuery(new { uniqueId = uniqueId }.ToJson());//由于save方法没有返回id,所有需要重新去查询一遍,这样性能比较低,若返回对象,性能比较高
                            data.ConsumerMainId = nowEntity?.ConsumerMainId;
                        }
                    }
                }
                // After the lookup-or-create step, a consumer id is still required. Without one
                // the call fails with a message asking the user to re-enter the program.
                if (data.ConsumerMainId.IsEmpty())
                {
                    res.Msg = "访问异常，请重新进入！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    return res;
                }
                // The customer is read by store and consumer id with an extra res = 1 flag. It is
                // converted with no tag colour list, and a null result fails as missing data or a
                // phone number not yet authorized.
                var info = new List<ResConsumerMainModel>(consumerTagMainBLL.GetConsumerNoTagPageList(new { customerId = user.CustomerId, consumerMainId = data.ConsumerMainId, res = 1 }.ToJson(), null).ResToConsumerMainModel(null)).FirstOrDefault();
                if (info == null)
                {
                    res.Msg = "用户数据不存在或未授权手机号!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    return res;
                }

                // A customer with no ConsumerCode is saved again unchanged through SaveEntity and
                // then read back without the res flag. The returned model therefore reflects
                // whatever that save wrote.
                if (info != null && info.ConsumerCode.IsEmpty())
                {
                    ClientConsumerMainEntity consumerMainEntity = consumerMainBLL.GetEntityByQuery(new { consumerMainId = data.ConsumerMainId }.ToJson());
                    consumerMainBLL.SaveEntity(consumerMainEntity.ConsumerMainId, consumerMainEntity);
                    info = new List<ResConsumerMainModel>(consumerTagMainBLL.GetConsumerNoTagPageList(new { customerId = user.CustomerId, consumerMainId = data.ConsumerMainId }.ToJson(), null).ResToConsumerMainModel(null)).FirstOrDefault();
                }
                // Adviser details are added only when the caller did not identify itself by
                // UniqueId. A missing adviser leaves Contact, ClerkNickname, CustomerClerkId and
                // ClerkMobile as empty strings, not null.
                if (data.UniqueId.IsEmpty())
                {
                    //查询顾问
                    ResClerkConsumerModel clerkConsumerModel = new ClientConsumerMainBLL().GetResClerkConsumerModel(new { customerId = user.CustomerId, consumerMainId = data.ConsumerMainId }.ToJson());
                    info.Contact = clerkConsumerModel?.Contact ?? "";
                    info.ClerkNickname = clerkConsumerModel?.ClerkNickname ?? "";
                    info.CustomerClerkId = clerkConsumerModel?.CustomerClerkId ?? "";
                    info.ClerkMobile = clerkConsumerModel?.ClerkMobile ?? "";
                }
                var colorlist = new ZJCommonInfo(client).GetConsumerTagColorList(null, client);
                // The tags shown for the customer are looked up by the request's UniqueId. Each
                // tag then takes its font colour from the store's colour list by matching TagName,
                // and gets null when no name matches.
                info.ShowTagNames = new List<NormalTag>(new ClientConsumerMainBLL().GetShowTag(data.UniqueId));
                foreach (var item in info.ShowTagNames)
                {
                    item.FontColor = colorlist.Where(n => n.TagName == item.TagName).Select(n => n.FontColor).FirstOrDefault();//设置用户标签字体颜色
                }
                res.Data = info;
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                // Any exception replaces the detailed error message with the same re-enter message
                // used for a missing consumer id.
                res.Msg = "访问异常，请重新进入！";
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 编辑门店客户信息
        /// <summary>
        /// 编辑门店客户信息
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity EditConsumerMainModel(ReqConsumerTagMainModel data)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                #region 验证
                var user = TjCommon.GetUser(client);
                #region 基础校验
                // The consumer id is required, and the consumer must show up in this store's
                // customer query. An id belonging to another store therefore fails as missing
                // data.
                if (data.ConsumerMainId.IsEmpty())
                {
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }

                if (!consumerTagMainBLL.GetConsumerNoTagPageList(new { customerId = user.CustomerId, consumerMainId = data.ConsumerMainId }.ToJson(), null).Any())
                {
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }

                // The remark limit is 250 bytes in Encoding.Default. Wide characters count for
                // more than one byte each.
                if (data.Remark.IsNotEmpty() && Encoding.Default.GetBytes(data.Remark).Length > 250)
                {
                    res.Msg = "备注不能超过100个字符";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                #endregion
                //状态默认为1
                if (data.DeleteMark == 1)
                {
                    // A DeleteMark of 1 in the request is reset to 0 before anything is saved.
                    data.DeleteMark = 0;
                }

                //标签
                //用户表处理
                var info = consumerMainBLL.GetEntityByQuery(new { consumerMainId = data.ConsumerMainId }.ToJson());
                // Remark, Mobile and RealName are compared with the stored values. The consumer is
                // saved only when at least one differs, and the three fields are then overwritten
                // together, including with empty values.
                if (info != null && info.ConsumerMainId.IsNotEmpty())
                {
                    if (data.Remark != info.Remark || data.Mobile != info.Mobile || data.RealName != info.RealName)
                    {
                        info.Remark = data.Remark;
                        info.Mobile = data.Mobile;
                        info.RealName = data.RealName;

                        consumerMainBLL.SaveEntity(info.ConsumerMainId, info);
                    }
                }
                //标签表处理
                if (data.Tags.IsNotEmpty())
                {
                    // Sending Tags hands the whole set to ConsumerTagDetailBLL.SaveBatch for this
                    // consumer and store. Sending none calls RemoveTag for the consumer.
                    new ConsumerTagDetailBLL().SaveBatch(info.ConsumerMainId, user.CustomerId, data?.Tags);
                }
                else
                {
                    new ConsumerTagDetailBLL().RemoveTag(info.ConsumerMainId);
                }
                #endregion
                res.Msg = "保存成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 获取门店客户对应顾问微信详情
        /// <summary>
        /// 获取门店客户对应顾问微信详情
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResClerkConsumerModel> GetResClerkConsumerMainModel(ReqClerkConsumerModel data)
        {
            ResEntity<ResClerkConsumerModel> res = new ResEntity<ResClerkConsumerModel>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            var user = TjCommon.GetUser(client);
            try
            {
                if (data.UniqueId.IsNotEmpty())
                {
                    // A UniqueId takes priority over any ConsumerMainId the caller sent. The first
                    // consumer found for it supplies the id used below.
                    var Info = consumerMainBLL.GetList(new { uniqueId = data.UniqueId }.ToJson()).FirstOrDefault();
                    if (Info.IsEmpty() || Info.ConsumerMainId.IsEmpty())
                    {
                        res.Msg = "用户数据获取异常!";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        // This branch reports Success even though no consumer was found, with null
                        // Data and an error-like message. Callers need to check Data.
                        res.Code = EnumCode.Success;
                        return res;
                    }
                    data.ConsumerMainId = Info?.ConsumerMainId;
                }
                //编号为空时，返回错误
                if (data.ConsumerMainId.IsEmpty())
                {
                    // With no UniqueId match and no ConsumerMainId, the call fails with null Data.
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    return res;
                }
                // The adviser and consumer contact details are looked up by store and consumer id.
                // The result may be null and is returned as it is.
                var model = consumerMainBLL.GetResClerkConsumerModel(new { customerId = user.CustomerId, consumerMainId = data.ConsumerMainId }.ToJson());
                res.Data = model;
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }

        #endregion

        #region 获取用户关联的顾问
        /// <summary>
        /// 获取用户关联的顾问
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResClerkConsumerModel> GetResClerkConsumerModel(ReqClerkConsumerModel data)
        {
            ResEntity<ResClerkConsumerModel> res = new ResEntity<ResClerkConsumerModel>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            var user = TjCommon.GetUser(client);
            try
            {
                //客户ID
                var customerId = data.CustomerId.IsEmpty() ? user.CustomerId : data.CustomerId;
                // The model starts empty and is replaced on each path below. A shop order id is
                // checked first, so OrderId is used only when ShopOrderId is empty.
                var model = new ResClerkConsumerModel();
                // Offline tray orders are looked up by ShopOrderId within the resolved store. The
                // customer id comes from the request or, when that is empty, from the caller's own
                // store.
                if (data.ShopOrderId.IsNotEmpty())
                {
                    //1.托盘单号(门店线下订单)
                    var order = new StoreClientOrderTocBLL().GetPageList(null, new { shopOrderId = data.ShopOrderId, customerId = customerId }.ToJson()).FirstOrDefault();
                    // A missing order, or an order with neither customer nor source, returns
                    // Success with null Data and an explanatory message. It is not reported as a
                    // failure.
                    if (order.IsEmpty())
                    {
                        res.Msg = "查无对应订单！";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Success;
                        res.Data = null;
                        return res;
                    }
                    // Without a UniqueId, the order's OrderFrom text becomes Contact in a model
                    // with an empty OpenId. With a UniqueId, the adviser record is found by store
                    // and OpenId.
                    if (order.UniqueId.IsEmpty())
                    {
                        if (order.OrderFrom.IsNotEmpty())
                        {
                            model = new ResClerkConsumerModel() { OpenId = "", Contact = order.OrderFrom };
                        }
                        else
                        {
                            res.Msg = "查无顾问及顾客信息！";
                            res.Costtime = CommonHelper.TimerEnd(watch);
                            res.Code = EnumCode.Success;
                            res.Data = null;
                            return res;
                        }
                    }
                    else
                    {
                        model = consumerMainBLL.GetResClerkConsumerList(new { customerId = customerId, openId = order.UniqueId }.ToJson()).FirstOrDefault();
                        if (model == null)
                        {
                            res.Msg = "订单无顾问及顾客信息！";
                            res.Costtime = CommonHelper.TimerEnd(watch);
                            res.Code = EnumCode.Success;
                            res.Data = null;
                            return res;
                        }
                    }
                    // Both order kinds fill OrderId from the order. The tray path takes OrderNo
                    // from PalletOrderNo, and the online path takes it from ShopOrderNo.
                    model.OrderId = order.OrderId;
                    model.OrderNo = order.PalletOrderNo;
                }
                else if (data.OrderId.IsNotEmpty())
                {
                    //2.订单ID(线上商城)
                    var order = new StoreClientOrderBLL().GetPageList(null, new { orderType = 1, shopOrderId = data.OrderId, customerId = customerId }.ToJson()).FirstOrDefault();

                    // Online mall orders are looked up with orderType 1 and the OrderId passed as
                    // shopOrderId. A missing order returns Success with null Data.
                    if (order.IsEmpty())
                    {
                        res.Msg = "查无对应订单！";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Success;
                        res.Data = null;
                        return res;
                    }
                    // Online orders link to a customer through ConsumerMainId instead of UniqueId.
                    // Otherwise the fallback to OrderFrom and the adviser lookup work as in the
                    // tray branch.
                    if (order.ConsumerMainId.IsEmpty())
                    {
                        if (order.OrderFrom.IsNotEmpty())
                        {
                            model = new ResClerkConsumerModel() { OpenId = "", Contact = order.OrderFrom };
                        }
                        else
                        {
                            res.Msg = "查无顾问及顾客信息！";
                            res.Costtime = CommonHelper.TimerEnd(watch);
                            res.Code = EnumCode.Success;
                            res.Data = null;
                            return res;
                        }
                    }
                    else
                    {
                        model = consumerMainBLL.GetResClerkConsumerList(new { customerId = customerId, consumerMainId = order.ConsumerMainId }.ToJson()).FirstOrDefault();
                        if (model == null)
                        {
                            res.Msg = "订单无顾问及顾客信息！";
                            res.Costtime = CommonHelper.TimerEnd(watch);
                            res.Code = EnumCode.Success;
                            res.Data = null;
                            return res;
                        }
                    }
                    model.OrderId = order.OrderId;
                    model.OrderNo = order.ShopOrderNo;
                }
                else
                {
                    // Sending neither ShopOrderId nor OrderId is the only case in this method
                    // reported as Fail.
                    res.Msg = "订单ID不能为空！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    return res;
                }


                res.Data = model;
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }

        /// <summary>
        /// 获取用户列表关联的顾问
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<List<ResClerkConsumerModel>> GetResClerkConsumerList(ReqClerkConsumerModel data)
        {
            ResEntity<List<ResClerkConsumerModel>> res = new ResEntity<List<ResClerkConsumerModel>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            var user = TjCommon.GetUser(client);
            try
            {
                //客户ID
                var customerId = data.CustomerId.IsEmpty() ? user.CustomerId : data.CustomerId;
                // This is the batch form of the single-order lookup. Orders with no adviser match
                // and no usable OrderFrom are left out, so the list can be shorter than the ids
                // sent.
                var list = new List<ResClerkConsumerModel>();
                if (data.ShopOrderIds.IsNotEmptyList())
                {
                    //1.托盘单号(门店线下订单)
                    var orders = new StoreClientOrderTocBLL().GetPageList(null, new { shopOrderId = string.Join(",", data.ShopOrderIds), customerId = customerId }.ToJson());
                    // The UniqueIds are gathered before the empty check so that all adviser
                    // records can be fetched in one query. They are passed as a single
                    // comma-joined value.
                    var uniqueIds = orders.Where(t => t.UniqueId.IsNotEmpty()).Select(t => t.UniqueId).ToList();
                    // No matching orders gives Success with null Data and an explanatory message.
                    if (!orders.IsNotEmptyList())
                    {
                        res.Msg = "订单无顾问及顾客信息！";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Success;
                        res.Data = null;
                        return res;
                    }
                    List<ResClerkConsumerModel> clerkList = new List<ResClerkConsumerModel>();
                    if (uniqueIds.IsNotEmptyList())
                    {
                        // The adviser lookup runs only when at least one order has a UniqueId.
                        // Otherwise clerkList stays empty and every order falls back to OrderFrom
                        // or is skipped.
                        clerkList = consumerMainBLL.GetResClerkConsumerList(new { customerId = customerId, openId = string.Join(",", uniqueIds) }.ToJson());
                    }

                    ResClerkConsumerModel model = new ResClerkConsumerModel();
                    foreach (var order in orders)
                    {
                        // Each order is matched to an adviser record by comparing OpenId with the
                        // order's UniqueId. Mapper copies the match onto the working model.
                        var item = clerkList.Where(t => t.OpenId == order.UniqueId).FirstOrDefault();
                        if (item.IsNotEmpty())
                        {
                            CommonMethod.Mapper(item, ref model);
                        }
                        else if (order.OrderFrom.IsNotEmpty() && order.UniqueId.IsEmpty())
                        {
                            // An order with no UniqueId but with OrderFrom becomes a contact-only
                            // entry with an empty OpenId.
                            model = new ResClerkConsumerModel() { OpenId = "", Contact = order.OrderFrom };
                        }
                        else
                        {
                            // An order that has a UniqueId but no adviser match, or has neither
                            // field, is skipped. Nothing is added for it.
                            continue;
                        }

                        model.OrderId = order.OrderId;
                        model.OrderNo = order.PalletOrderNo;
                        list.Add(model);
                        // A fresh model is created after each addition. Without it every list
                        // entry would point to the same object, and each mapping would overwrite
                        // the earlier ones.
                        model = new ResClerkConsumerModel();
                    }
                }
                else if (data.OrderIds.IsNotEmptyList())
                {
                    //2.订单ID(线上商城)
                    var orders = new StoreClientOrderBLL().GetWcfPageList(null, new { orderType = 1, shopOrderId = string.Join(",", data.OrderIds), customerId = customerId }.ToJson());
                    // Online orders are read with GetWcfPageList and orderType 1. Their
                    // ConsumerMainIds are joined into one adviser query.
                    var consumerIds = orders.Where(t => t.ConsumerMainId.IsNotEmpty()).Select(t => t.ConsumerMainId).ToList();
                    if (!orders.IsNotEmptyList())
                    {
                        res.Msg = "订单无顾问及顾客信息！";
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        res.Code = EnumCode.Success;
                        res.Data = null;
                        return res;
                    }
                    List<ResClerkConsumerModel> clerkList = new List<ResClerkConsumerModel>();
                    if (consumerIds.IsNotEmptyList())
                    {
                        clerkList = consumerMainBLL.GetResClerkConsumerList(new { customerId = customerId, consumerMainId = string.Join(",", consumerIds) }.ToJson());
                    }

                    ResClerkConsumerModel model = new ResClerkConsumerModel();
                    foreach (var order in orders)
                    {
                        // Here the match key is ConsumerMainId. Otherwise the mapping, the
                        // contact-only fallback, the skip and the per-entry reset follow the
                        // tray-order loop above.
                        var item = clerkList.Where(t => t.ConsumerMainId == order.ConsumerMainId).FirstOrDefault();
                        if (item.IsNotEmpty())
                        {
                            CommonMethod.Mapper(item, ref model);
                        }
                        else if (order.OrderFrom.IsNotEmpty() && order.ConsumerMainId.IsEmpty())
                        {
                            model = new ResClerkConsumerModel() { OpenId = "", Contact = order.OrderFrom };
                        }
                        else
                        {
                            continue;
                        }

                        model.OrderId = order.OrderId;
                        model.OrderNo = order.ShopOrderNo;
                        list.Add(model);
                        model = new ResClerkConsumerModel();
                    }
                }
                else
                {
                    // Sending no order ids of either kind is reported as Success with null Data
                    // here, while the single-order method reports Fail.
                    res.Msg = "订单ID不能为空！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Success;
                    res.Data = null;
                    return res;
                }

                res.Data = list;
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion
        #endregion
        #region 顾问展示

        #region 设定顾问置顶
        /// <summary>
        /// 设定顾问置顶
        /// 置顶保存的是修改时间
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity SetCustomerClerkTop(ReqCustomerClerkModel data)
        {
            // Pin state is stored in TopDate. A TopDate equal to CreateDate, or an empty one,
            // means not pinned, and any other value means pinned since that time.
            ResEntity res = new ResEntity();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                #region 验证
                // A missing request or adviser id fails before the store is resolved.
                if (data.IsEmpty() || data.CustomerClerkId.IsEmpty())
                {
                    res.Msg = "请求参数异常！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                var user = TjCommon.GetUser(client);
                #endregion
                // The adviser is looked up by id within the caller's store. An adviser from
                // another store or an unknown id is not found, and the call still reports success
                // without changing anything.
                var clerk = customerClerkBLL.GetEntitiesByQuery(new { customerId = user.CustomerId, customerClerkId = data.CustomerClerkId }.ToJson()).FirstOrDefault();
                bool isEdit = false;
                //保存到业务线表
                if (clerk.IsNotEmpty())
                {
                    // TopMark 1 pins an adviser that is not pinned yet by setting TopDate to now.
                    // Any other TopMark unpins a pinned adviser by resetting TopDate to
                    // CreateDate. Requests that change nothing skip the save.
                    if (data.TopMark == 1)
                    {
                        if (clerk.TopDate.IsEmpty() || clerk.TopDate == clerk.CreateDate)
                        {
                            //修改为置顶
                            clerk.TopDate = DateTime.Now;
                            isEdit = true;
                        }
                    }
                    else
                    {
                        if (clerk.TopDate.IsNotEmpty() && clerk.TopDate != clerk.CreateDate)
                        {
                            //修改为取消置顶
                            clerk.TopDate = clerk.CreateDate;
                            isEdit = true;
                        }
                    }
                    if (isEdit)
                    {
                        //保存
                        customerClerkBLL.SaveWcfEntity(clerk.CustomerClerkId, clerk);
                        // The cached adviser list for this store is removed after a real change,
                        // so ordering that depends on TopDate is read again.
                        redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetCustomerClerkList_" + user.CustomerEnCode);
                    }
                }
                res.Code = EnumCode.Success;
                res.Msg = "操作成功";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                // The code is forced to Fail after res.Error, so an exception never leaves the
                // Success code set by the try block.
                res.Code = EnumCode.Fail;
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 新增或修改线下活动卡券
        /// <summary>
        /// 新增或修改线下活动卡券
        /// </summary>
        /// <param name="reqData">请求参数</param>
        /// <returns></returns>
        public ResEntity EditActiveCouponModel(ReqActivityCouponMainModel reqData)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                res.Msg = "保存成功!";
                // The activity form arrives wrapped in reqData. A null inner model fails before
                // any mapping or database call.
                ResActivityCouponMainModel data = reqData.ActiveCouponMainModel;
                if (data.IsEmpty())
                {
                    res.Msg = "请确认数据无误!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                StoreCouponMainBLL mainBLL = new StoreCouponMainBLL();
                ActivityCenterEntity ActCenEntity = new ActivityCenterEntity();
                CouponMainEntity ccmEntity = new CouponMainEntity();
                CouponRoleEntity crlEntity = new CouponRoleEntity();
                List<CouponConfigEntity> cconfEntityList = new List<CouponConfigEntity>();
                //数据转换
                CommonMethod.Mapper(data, ref ActCenEntity);
                CommonMethod.Mapper(data, ref ccmEntity);
                CommonMethod.Mapper(data, ref crlEntity);

                #region 基础校验
                //1.基础参数校验
                if (ActCenEntity.ActivityEndDate.Value.IsNotEmpty() && ActCenEntity.ActivityEndDate.Value == ActCenEntity.ActivityEndDate.Value.ToString("yyyy-MM-dd").ToDate())
                {
                    // An end time of exactly midnight is read as a whole day and moved to 23:59 of
                    // that same day. An end time of 00:00 thus covers the full day, while any
                    // other time is kept as given.
                    ActCenEntity.ActivityEndDate = ActCenEntity.ActivityEndDate.Value.AddDays(1).AddMinutes(-1);
                }
                // The start must come strictly before the end after that adjustment, and the end
                // must not already have passed. Otherwise the activity is rejected.
                if (ActCenEntity.ActivityStartDate >= ActCenEntity.ActivityEndDate)
                {
                    res.Msg = "请输入有效的活动期限!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                //活动结束时间校验
                if (ActCenEntity.ActivityEndDate < DateTime.Now)
                {
                    res.Msg = "活动结束时间不能小于当前时间!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                //校验活动名称
                if (data.ActiveName.IsEmpty())
                {
                    res.Msg = "活动名称不能为空！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // Name and remark limits are counted in Encoding.Default bytes: 30 for the name
                // and 250 for the remark. The messages give half those figures for Chinese
                // characters, which take two bytes each there.
                if (data.ActiveName.IsNotEmpty() && Encoding.Default.GetBytes(data.ActiveName).Length > 30)
                {
                    res.Msg = "活动名称不能超过15个汉字或30个字符！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                //校验活动描述
                if (data.Remark.IsNotEmpty() && Encoding.Default.GetBytes(data.Remark).Length > 250)
                {
                    res.Msg = "活动文案不能超过125个汉字或250个字符";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                //2.优惠券描述数据校验
                //基础数据校验
                if (!ccmEntity.DateMark.IsNotEmpty())
                {
                    res.Msg = "请输入正确的优惠券期限!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                // DateMark 1 means a fixed expiry (ValidTo), which gets the same midnight-to-23:59
                // adjustment and must not be in the past. DateMark 2 means a number of valid days
                // and requires ValidDay.
                if (ccmEntity.DateMark == 1)
                {
                    if (ccmEntity.ValidTo.Value.IsNotEmpty() && ccmEntity.ValidTo.Value == ccmEntity.ValidTo.Value.ToString("yyyy-MM-dd").ToDate())
                    {
                        ccmEntity.ValidTo = ccmEntity.ValidTo.Value.AddDays(1).AddMinutes(-1);
                    }
                    //按活动分配的情况下效验优惠券期限
                    if (ccmEntity.ValidTo.IsEmpty())
                    {
                        res.Msg = "优惠券有效时间不能为空!";
                        res.Code = EnumCode.Fail;
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        return res;
                    }
                    //结束时间校验
                    if (ccmEntity.ValidTo < DateTime.Now)
                    {
                        res.Msg = "优惠券有效时间不能小于当前时间!";
                        res.Code = EnumCode.Fail;
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        return res;
                    }
                }
                if (ccmEntity.DateMark == 2 && !ccmEntity.ValidDay.IsNotEmpty())
                {
                    res.Msg = "优惠券有效天数不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                //客户标签限制,客户标签以Json形式
                if (data.ConsumerTagList.IsNotEmpty())
                {
                    // The chosen consumer tags are stored on the rule as one JSON string. When
                    // none are sent, ConsumerTags stays empty and the check further down rejects
                    // the request.
                    crlEntity.ConsumerTags = data.ConsumerTagList.ToJson();
                }
                if (!data.ConditionValues.IsNotEmpty())
                {
                    res.Msg = "请选择发放方式!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                // The issuing conditions are required and are stored comma-joined in
                // ConditionValue.
                crlEntity.ConditionValue = string.Join(",", data.ConditionValues);
                //关联适用列表
                if (data.PriceAddIdList.IsNotEmpty())
                {
                    //9999豁免
                    if (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool() && data.PriceAddIdList.Contains(EnumPriceAddId.PriceAddId999) && !data.PriceAddIdList.Contains(EnumPriceAddId.PriceAddId9999))
                    {
                        // When the store's Four9ToThree9Mark role flag is true and the list
                        // contains PriceAddId999 but not PriceAddId9999, PriceAddId9999 is added
                        // before the ids are joined into PriceAddIds.
                        data.PriceAddIdList.Add(EnumPriceAddId.PriceAddId9999);
                    }
                    crlEntity.PriceAddIds = string.Join(",", data.PriceAddIdList);
                }
                if (data.ProductCategoryIdList.IsNotEmpty())
                {
                    crlEntity.ProductCategoryIds = string.Join(",", data.ProductCategoryIdList);
                }

                //关联列表
                if (crlEntity.PriceAddIds.IsEmpty())
                {
                    // Materials, categories and target tags must each end up non-empty on the rule
                    // entity. The checks read the entity because the joined strings are only set
                    // when their lists were sent.
                    res.Msg = "适用材质不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                if (crlEntity.ProductCategoryIds.IsEmpty())
                {
                    res.Msg = "适用品类不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }

                if (crlEntity.ConsumerTags.IsEmpty())
                {
                    res.Msg = "发送对象不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }

                #endregion
                #region 优惠券规则校验
                //更新or修改

                var num = 0;
                // A non-empty ActivityCenterId selects the update path. Otherwise a new activity,
                // coupon master, rule and configs are created together.
                if (data.ActivityCenterId.IsNotEmpty())
                {
                    #region 更新活动卡券
                    StoreActivityCenterBLL ActCenBLL = new StoreActivityCenterBLL();
                    StoreCouponRoleBLL RoleBLL = new StoreCouponRoleBLL();
                    StoreCouponConfigBLL configBLL = new StoreCouponConfigBLL();
                    // The stored activity is loaded so the new values can be mapped onto it. The
                    // date rules are then checked again before the existing row is changed.
                    var e = ActCenBLL.GetEntity(data.ActivityCenterId);//活动卡券主表
                    if (ActCenEntity.ActivityStartDate >= ActCenEntity.ActivityEndDate)
                    {
                        res.Msg = "请输入有效的活动期限!";
                        res.Code = EnumCode.Fail;
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        return res;
                    }
                    //活动结束时间校验
                    if (ActCenEntity.ActivityEndDate < DateTime.Now)
                    {
                        res.Msg = "活动结束时间不能小于当前时间!";
                        res.Code = EnumCode.Fail;
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        return res;
                    }
                    // An activity that has already ended and is disabled (EnabledMark 0) cannot be
                    // edited back to life, even with new valid dates.
                    if (e.ActivityEndDate < DateTime.Now && e.EnabledMark == 0)
                    {
                        res.Msg = "活动已到期结束，不可恢复!";
                        res.Code = EnumCode.Fail;
                        res.Costtime = CommonHelper.TimerEnd(watch);
                        return res;
                    }
                    // The request values are copied onto the loaded activity, coupon master and
                    // rule. The master is re-enabled with EnabledMark 1 whatever its previous
                    // state.
                    CommonMethod.Mapper(ActCenEntity, ref e);//更新实体
                    var mainEntity = mainBLL.GetEntity(data.CouponMainId);//卡券主表
                    var roleEntity = RoleBLL.GetEntity(data.CouponRoleId);//关联表
                    CommonMethod.Mapper(ccmEntity, ref mainEntity);//更新实体
                    mainEntity.EnabledMark = 1;//更改优惠劵主表状态
                    CommonMethod.Mapper(crlEntity, ref roleEntity);//更新实体
                    //卡券集合校验
                    //1.基础校验
                    var configList = configBLL.GetList(new { activityCenterId = data.ActivityCenterId, couponMainId = data.CouponMainId, configIds = string.Join(",", data?.CouponConfigModelList?.Select(t => t.CouponConfigId)) }.ToJson());

                    // Each posted config is matched by CouponConfigId to a stored config of this
                    // activity and coupon. The request values are mapped onto it, and it is
                    // enabled again.
                    if (data.CouponConfigModelList.IsNotEmptyList())
                    {
                        CouponConfigEntity entity = new CouponConfigEntity();
                        foreach (var item in data.CouponConfigModelList)
                        {
                            //集合校验
                            entity = configList.Where(t => t.CouponConfigId == item.CouponConfigId).FirstOrDefault();
                            CommonMethod.Mapper(item, ref entity);//修改
                            entity.EnabledMark = 1;
                            // For limited coupons (IsLimit 1) every config needs a non-empty
                            // Quantity.
                            if (ccmEntity.IsLimit == 1)
                            {
                                //限量优惠券
                                if (entity.Quantity.Value.IsEmpty())
                                {
                                    res.Msg = "限量优惠券，券数量需要大于0!";
                                    res.Code = EnumCode.Fail;
                                    res.Costtime = CommonHelper.TimerEnd(watch);
                                    return res;
                                }
                            }
                            // A non-zero DiscountType at the request level overrides each config's
                            // own type. The switch below then checks that type.
                            if (data.DiscountType.IsNotEmpty() && data.DiscountType != 0)
                            {
                                entity.DiscountType = data.DiscountType;
                            }
                            //优惠券内容
                            switch (entity.DiscountType)
                            {
                                // Type 1 needs only an amount. Type 3 needs a discount value and a
                                // minimum order amount. Other types are not checked here.
                                case 1://满减外的类型
                                    if (!entity.Amount.IsNotEmpty())
                                    {
                                        res.Msg = "优惠金额需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    break;
                                case 3://折扣，配合条件
                                    if (!entity.Amount.IsNotEmpty())
                                    {
                                        res.Msg = "折扣需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    if (!entity.ConditionMinAmount.IsNotEmpty())
                                    {
                                        res.Msg = "订单金额最低限额需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    break;
                                // Type 2 is a spend-and-save coupon. Amount and minimum are both
                                // required, and the amount must be strictly below the minimum: 50
                                // off with a minimum of 200 passes, but 200 off with a minimum of
                                // 200 fails.
                                case 2://满减
                                    if (!entity.Amount.IsNotEmpty())
                                    {
                                        res.Msg = "优惠金额需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    if (!entity.ConditionMinAmount.IsNotEmpty())
                                    {
                                        res.Msg = "订单金额最低限额需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    if (entity.Amount >= entity.ConditionMinAmount)
                                    {
                                        res.Msg = "满减券订单金额不能小于优惠券券额，以免造成亏损!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    break;
                            }
                            cconfEntityList.Add(entity);
                        }
                    }
                    // The four updated parts are saved together by SaveActiveMainModel. Its return
                    // value decides the failure message below.
                    num = mainBLL.SaveActiveMainModel(new ActiveMainModel()
                    {
                        CouponMainEntity = mainEntity,
                        ActivityCenterEntity = e,
                        CouponRoleEntity = roleEntity,
                        CouponConfigs = cconfEntityList,
                    });//更新
                    #endregion
                }
                else
                {
                    #region 新增活动卡券
                    //校验数据
                    var user = TjCommon.GetUser(client);
                    // A new activity and coupon master both belong to the caller's store.
                    ActCenEntity.CustomerId = user?.CustomerId;
                    // New coupons default to priority 5 and not stackable when those fields are
                    // missing. IsLimit is set to 0 and the coupon takes the activity's name.
                    ccmEntity.PriorityLevel = ccmEntity.PriorityLevel ?? 5;
                    ccmEntity.Stackable = (ccmEntity.Stackable ?? 0);
                    ccmEntity.IsLimit = 0;
                    ccmEntity.CouponName = ActCenEntity.ActiveName;
                    ccmEntity.CustomerId = user.CustomerId;
                    // CommonMethod.Create is given the user and the coupon master, with false as
                    // its third argument. EditCustomerClerkModel passes true for a new adviser.
                    CommonMethod.Create(user, ref ccmEntity, false);
                    if (data.CouponConfigModelList.IsNotEmptyList())
                    {
                        CouponConfigEntity entity = null;
                        foreach (var item in data.CouponConfigModelList)
                        {
                            // Each posted config becomes a new entity, enabled, and goes through
                            // the same DiscountType override and per-type checks as on the update
                            // path.
                            entity = new CouponConfigEntity();
                            CommonMethod.Mapper(item, ref entity);
                            entity.EnabledMark = 1;
                            if (ccmEntity.IsLimit == 1)
                            {
                                //限量优惠券
                                if (entity.Quantity.Value.IsEmpty())
                                {
                                    res.Msg = "限量优惠券，券数量需要大于0!";
                                    res.Code = EnumCode.Fail;
                                    res.Costtime = CommonHelper.TimerEnd(watch);
                                    return res;
                                }
                            }
                            if (data.DiscountType.IsNotEmpty() && data.DiscountType != 0)
                            {
                                entity.DiscountType = data.DiscountType;
                            }
                            //不同券类型的基础数据校验
                            switch (entity.DiscountType)
                            {
                                case 1:
                                    if (!entity.Amount.IsNotEmpty())
                                    {
                                        res.Msg = "优惠金额需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    break;
                                case 3:
                                    if (!entity.Amount.IsNotEmpty())
                                    {
                                        res.Msg = "折扣需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    if (!entity.ConditionMinAmount.IsNotEmpty())
                                    {
                                        res.Msg = "订单金额最低限额需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    break;
                                case 2:
                                    if (!entity.Amount.IsNotEmpty())
                                    {
                                        res.Msg = "优惠金额需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    if (!entity.ConditionMinAmount.IsNotEmpty())
                                    {
                                        res.Msg = "订单金额最低限额需要大于0!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    if (entity.Amount >= entity.ConditionMinAmount)
                                    {
                                        res.Msg = "满减券订单金额不能小于优惠券券额，以免造成亏损!";
                                        res.Code = EnumCode.Fail;
                                        res.Costtime = CommonHelper.TimerEnd(watch);
                                        return res;
                                    }
                                    break;
                            }
                            cconfEntityList.Add(entity);
                        }
                    }
                    ccmEntity.EnabledMark = 1; //Key属性记得加上状态
                    num = mainBLL.SaveActiveMainModel(new ActiveMainModel()
                    {
                        CouponMainEntity = ccmEntity,
                        ActivityCenterEntity = ActCenEntity,
                        CouponRoleEntity = crlEntity,
                        CouponConfigs = cconfEntityList,
                    });//保存
                    #endregion
                }
                #endregion
                // A save count of zero turns the response into Fail while keeping the method's
                // normal return. Any other value leaves the success message set at the start.
                if (num == 0)
                {
                    res.Msg = "修改失败!";
                    res.Code = EnumCode.Fail;
                }
                // The request model is logged under this method's name. An exception from the
                // logger is rethrown to the outer catch, which turns it into an error response.
                try
                {
                    Utils.Info(MethodBase.GetCurrentMethod().Name, data.ToJson());
                }
                catch (Exception e)
                {
                    throw e;
                }

            }
            catch (Exception ex)
            {
                // Unlike most methods, the caught exception is passed to res.Error as it is,
                // without the serialized request appended.
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 获取指定卡券详情
        /// <summary>
        /// 获取指定主卡券详情
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResActivityCouponMainModel> GetActiveCouponMainModel(ReqActiveCouponModel data)
        {
            ResEntity<ResActivityCouponMainModel> res = new ResEntity<ResActivityCouponMainModel>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                res.Data = null;
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                #region 基础校验
                //基础校验
                if (data.ActivityCenterId.IsEmpty())
                {
                    res.Data = null;
                    res.Code = EnumCode.Fail;
                    res.Msg = "活动不存在!";
                    return res;
                }
                #endregion
                ResActivityCouponMainModel Info = new ResActivityCouponMainModel();
                StoreActivityCenterBLL ActCenBLL = new StoreActivityCenterBLL();
                StoreCouponMainBLL mainBLL = new StoreCouponMainBLL();//卡券主表
                // The activity is loaded first. A missing one fails with the same not-found
                // message as an empty id.
                ActivityCenterEntity ActCenEntity = ActCenBLL.GetEntity(data?.ActivityCenterId);//奖项
                if (ActCenEntity.IsEmpty())
                {
                    res.Data = null;
                    res.Code = EnumCode.Fail;
                    res.Msg = "活动不存在!";
                    return res;
                }
                //分别匹配
                ConvertMethodV2.ResToActivityCouponMainModel(mainBLL.GetEntity(ActCenEntity?.CouponMainId), ref Info, client, false);//卡券主表
                // Info is filled in three passes by ResToActivityCouponMainModel: first from the
                // coupon master, then from the activity, then from the rule. Each pass writes onto
                // the same object.
                StoreCouponConfigBLL ccconfBLL = new StoreCouponConfigBLL();//卡券配置表
                // The configs are read by the CouponMainId already copied into Info. The list is
                // attached only when it is not empty.
                var configList = ccconfBLL.GetCouponConfigList(new { couponMainId = Info.CouponMainId }.ToJson());
                ConvertMethodV2.ResToActivityCouponMainModel(ActCenEntity, ref Info, client, false);//活动表
                if (configList.IsNotEmptyList())
                {
                    Info.CouponConfigModelList = configList.ToList() ?? null;
                }
                StoreCouponRoleBLL roleBLL = new StoreCouponRoleBLL();//关联表
                // The rule is found through the CouponRoleId of the first config. This final pass
                // is the only one called with true.
                ConvertMethodV2.ResToActivityCouponMainModel(roleBLL.GetEntity(configList.FirstOrDefault().CouponRoleId), ref Info, client, true);//关联库
                res.Data = Info;
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region  获取门店所有线下活动卡券
        /// <summary>
        /// 获取门店所有线下活动卡券
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<List<ResActiveCenterModel>> GetResActiveCenterList(ReqActiveCouponModel data)
        {
            ResEntity<List<ResActiveCenterModel>> res = new ResEntity<List<ResActiveCenterModel>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                #region  基础传值
                var user = TjCommon.GetUser(client);
                // A missing sort column falls back to CreateDate. ComparePage may return null,
                // which leaves the activity list unpaged.
                var pagination = ConvertObject.ComparePage(data.Pagination);//获取分页
                if (pagination != null && pagination.sidx.IsEmpty())
                {
                    //将排序修改为创建时间倒序
                    pagination.sidx = "CreateDate";
                }
                #endregion

                // Activities are filtered by store, optional activity id and search text. Paging
                // happens in GetActiveCenterPageList.
                var list = new StoreActivityCenterBLL().GetActiveCenterPageList(new { activityCenterId = data?.ActivityCenterId, searchString = data?.SearchString, customerId = user.CustomerId }.ToJson(), pagination);
                res.Data = list.ToList();
                res.RecordCount = pagination.IsNotEmpty() ? pagination.records : list.Count();
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region  获取门店可选择的线下活动卡券优惠券列表
        /// <summary>
        /// 获取门店可选择的线下活动卡券优惠券列表
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<List<ActiveCouponConfigModel>> GetCouponMainConfigList(ReqActiveCouponModel data)
        {
            ResEntity<List<ActiveCouponConfigModel>> res = new ResEntity<List<ActiveCouponConfigModel>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                #region 基础查询
                // The query and its checks are delegated to ZJOrderInfoV2. A non-success result
                // passes its code and message straight through with null Data.
                var res3 = new ZJOrderInfoV2(client).GetCouponMainConfigList(data);
                if (res3.Code != EnumCode.Success)
                {
                    res.Code = res3.Code;
                    res.Msg = res3.Msg;
                    res.Data = null;
                    return res;
                }
                // The raw config data is converted for this client by
                // ConvertMethodV2.ToActiveCouponConfigList.
                List<ActiveCouponConfigModel> list = ConvertMethodV2.ToActiveCouponConfigList(res3.Data, client);

                res.Data = list;
                // When the converted list's length differs from the upstream RecordCount, the list
                // length is reported. Otherwise the upstream count is kept.
                res.RecordCount = res3.RecordCount != list.Count() ? res.Data.Count() : res3.RecordCount;
                #endregion
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion
        #endregion

        #region 顾问管理+会员开发

        #region 获取顾问列表
        /// <summary>
        /// 获取顾问列表
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<List<ResCustomerClerkModel>> GetCustomerClerkList(ReqClerkConsumerLinkModel data)
        {
            ResEntity<List<ResCustomerClerkModel>> res = new ResEntity<List<ResCustomerClerkModel>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                #region 基础传值
                var pagination = ConvertObject.ComparePage(data?.Pagination);//获取分页
                // Sorting by createdate in any letter case is rewritten into a compound clause.
                // With sord "desc" it becomes " TopMark DESC,ISNULL(t.TopDate,t.CreateDate) DESC
                // ", so pinned advisers come first. Any sord other than DESC gives ASC.
                if (pagination != null && pagination.sidx.ToLower() == "createdate")
                {
                    //将排序修改为置顶优先，再按置顶或创建时间排序
                    pagination.sidx = " TopMark DESC,ISNULL(t.TopDate,t.CreateDate) " + (string.Equals(pagination.sord?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC") + " ";
                }
                #endregion
                // The adviser page is filtered by store, search text and optional adviser id, and
                // sorted by the clause above.
                var list = customerClerkBLL.GetWcfPageList(pagination, new { customerId = user.CustomerId, searchString = data.SearchString, customerClerkId = data?.CustomerClerkId }.ToJson());
                res.Data = list.ToList();
                res.RecordCount = pagination.IsNotEmpty() ? pagination.records : list.Count();
                res.Code = EnumCode.Success;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 获取顾问信息详情(1瞬间)
        /// <summary>
        /// 获取顾问信息详情
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResCustomerClerkModel> GetCustomerClerkModel(ReqClerkConsumerLinkModel data)
        {
            ResEntity<ResCustomerClerkModel> res = new ResEntity<ResCustomerClerkModel>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                // At least one of CustomerClerkId or EnCode is required. Either one alone is
                // enough, since both go into the lookup.
                if (data.CustomerClerkId.IsEmpty() && data.EnCode.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "主键ID或Encode不能为空！";
                    res.Data = null;
                    return res;
                }

                var user = TjCommon.GetUser(client);
                //获取数据
                var model = customerClerkBLL.GetWcfPageList(null, new { customerId = user.CustomerId, customerClerkEnCode = data?.EnCode, customerClerkId = data.CustomerClerkId }.ToJson()).FirstOrDefault();
                // A missing adviser is reported as Fail with a message to contact support, not as
                // an empty success.
                if (model.IsNotEmpty())
                {
                    res.Data = model;
                    res.Code = EnumCode.Success;
                    res.Msg = "获取成功!";
                }
                else
                {
                    res.Data = null;
                    res.Code = EnumCode.Fail;
                    res.Msg = "顾问信息异常，请咨询客服！";
                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 编辑顾问信息--新窗口打开(2瞬间)
        /// <summary>
        ///  --新窗口打开 编辑顾问信息
        /// </summary>
        /// <param name="reqData">请求参数</param>
        /// <returns></returns>
        public ResEntity EditCustomerClerkModel(ReqEditClerkModel reqData)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                // The adviser model sits inside reqData. A null request or a null inner model both
                // fail here.
                ResCustomerClerkModel data = reqData?.CustomerClerkModel;
                if (data.IsEmpty())
                {
                    res.Msg = "请确认数据无误!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                var user = TjCommon.GetUser(client);
                #region 参数校验
                //属性校验
                if (data.Nickname.IsEmpty())
                {
                    // Nickname, mobile, store name, avatar and contact image are all required.
                    // They are checked in that order, so only the first missing field is reported.
                    res.Msg = "昵称不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }

                if (data.Mobile.IsEmpty())
                {
                    res.Msg = "手机号不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }

                if (data.Contact.IsEmpty())
                {
                    res.Msg = "顾问所属门店不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }

                if (data.Avatar.IsEmpty())
                {
                    res.Msg = "顾问头像图片不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }

                if (data.ResumeBackground.IsEmpty())
                {
                    res.Msg = "顾问联系方式图片不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }

                //3.长度检验
                if (data.Nickname.IsNotEmpty() && Encoding.Default.GetBytes(data.Nickname).Length > 12)
                {
                    // Length limits are Encoding.Default byte counts: nickname 12, store name 50,
                    // avatar and contact image 150.
                    res.Msg = "昵称不能超过6个汉字！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                if (data.Contact.IsNotEmpty() && Encoding.Default.GetBytes(data.Contact).Length > 50)
                {
                    res.Msg = "所属门店不能超过25个汉字！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // The mobile must be exactly 11 bytes in Encoding.Default. This checks length
                // only, not that the characters are digits.
                if (data.Mobile.IsNotEmpty() && Encoding.Default.GetBytes(data.Mobile).Length != 11)
                {
                    res.Msg = "请输入正确的11位数字手机号！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                if (data.Avatar.IsNotEmpty() && Encoding.Default.GetBytes(data.Avatar).Length > 150)
                {
                    res.Msg = "顾问头像图片长度受限！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                if (data.ResumeBackground.IsNotEmpty() && Encoding.Default.GetBytes(data.ResumeBackground).Length > 150)
                {
                    res.Msg = "顾问联系方式图片长度受限！";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                #endregion
                CustomerClerkEntity entity = new CustomerClerkEntity();
                // An empty CustomerClerkId creates a new adviser. CommonMethod.Create is called
                // with true, with the same user and entity signature as in the coupon method.
                if (data.CustomerClerkId.IsEmpty())
                {
                    //执行添加操作
                    CommonMethod.Mapper(data, ref entity);
                    CommonMethod.Create(user, ref entity, true);
                }
                else
                {
                    //执行编辑操作
                    entity = customerClerkBLL.GetEntity(data.CustomerClerkId);
                    // For an edit, the stored adviser is loaded and the posted values are mapped
                    // over it. Fields the mapping does not set keep their stored values.
                    CommonMethod.Mapper(data, ref entity);
                }
                //补齐字段
                entity.Contact = data?.Contact;
                // Contact, store id and Attributes are set explicitly after mapping, so they
                // always come from the request and the caller's store.
                entity.CustomerId = user.CustomerId;
                // WechatUrl and ResumeBackground have one fixed storage host prefix replaced by
                // the image host. The null-conditional skips empty values.
                entity.WechatUrl = entity.WechatUrl?.Replace("https://media-bucket.oss.example", "https://img.media.example");
                entity.ResumeBackground = entity.ResumeBackground?.Replace("https://media-bucket.oss.example", "https://img.media.example");
                entity.Attributes = data?.Attributes;
                //保存
                customerClerkBLL.SaveWcfEntity(entity.CustomerClerkId, entity);
                // The cached adviser list is removed under a key built from this store's
                // CustomerEnCode after every save.
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetResCustomerClerkList_" + user.CustomerEnCode);
                //成功后返回
                res.Code = EnumCode.Success;
                res.Msg = "操作成功!";
            }
            catch (Exception ex)
            {
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 禁用并切换顾问
        /// <summary>
        /// 禁用并切换顾问
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity ChangeCustomerClerkModel(ReqClerkConsumerLinkModel data)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                #region 参数校验
                //属性校验
                ClientCustomerClerkConsumerLinkBLL ccclBLL = new ClientCustomerClerkConsumerLinkBLL();

                // The target adviser id is required. The adviser must exist in this store and have
                // a WechatId, or the switch is refused.
                if (data.CustomerClerkId.IsEmpty())
                {
                    res.Msg = "请确认数据无误!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }

                var clerkInfo = customerClerkBLL.GetWcfPageList(null, new { customerId = user.CustomerId, customerClerkEnCode = data.EnCode, customerClerkId = data.CustomerClerkId }.ToJson()).FirstOrDefault();
                if (clerkInfo.IsEmpty() || clerkInfo.WechatId.IsEmpty())
                {
                    res.Msg = "该顾问未关联小程序，无法进行切换!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                #endregion
                // OriginalId names the adviser being replaced and CustomerClerkId the one taking
                // over. Both go to the link business-logic object, which does the change.
                ccclBLL.ChangeCustomerClerkModel(data.OriginalId, data.CustomerClerkId);
                // The request is logged as an update operation under this method's name. The
                // cached adviser list for the store is then removed.
                LogCommon.GetRequestJson(3, OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "禁用并切换顾问");
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetCustomerClerkList_" + user.CustomerEnCode);
                res.Code = EnumCode.Success;
                res.Msg = "操作成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 获取顾问会员详情(1瞬间)
        /// <summary>
        /// 获取顾问会员详情
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResClerkStatisticalModel> GetClerkStatisticalModel(ReqConsumerModel data)
        {
            ResEntity<ResClerkStatisticalModel> res = new ResEntity<ResClerkStatisticalModel>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            var user = TjCommon.GetUser(client);
            try
            {
                // Either UniqueId or CustomerClerkId must identify the adviser.
                if (data.UniqueId.IsEmpty() && data.CustomerClerkId.IsEmpty())
                {
                    res.Msg = "请求参数异常!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    res.Code = EnumCode.Fail;
                    return res;
                }
                ClientCustomerClerkBLL ccclBLL = new ClientCustomerClerkBLL();
                // The adviser is resolved within the store from UniqueId or CustomerClerkId, and
                // the search text is passed along too. When nothing matches, the caller is treated
                // as not an adviser.
                var clerk = ccclBLL.GetWcfPageList(null, new { uniqueId = data.UniqueId, customerClerkId = data.CustomerClerkId, customerId = user.CustomerId, searchString = data.SearchString }.ToJson()).FirstOrDefault();
                if (clerk.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "用户非顾问，无法获取会员列表!";
                    res.Costtime = CommonHelper.TimerEnd(watch);
                    return res;
                }
                // The statistics always use the adviser id found by the lookup, not the raw
                // request. They are further filtered by excluded tag and search text.
                var info = ccclBLL.GetClerkStatisticalModel(new { customerClerkId = clerk.CustomerClerkId, customerId = user.CustomerId, outConsumerTagMainId = data.OutConsumerTagMainId, searchString = data.SearchString }.ToJson());
                res.Data = info;
                res.Msg = "获取成功!";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion

        #region 校验手机号 保证全局唯一
        /// <summary>
        /// 校验手机号 保证全局唯一
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<bool> CheckUsedClerkMobile(ReqCustomerClerkModel data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != 0)
            {
                //没通过，返回错误
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();

            try
            {
                #region 验证
                // The mobile number is required.
                if (data.Mobile.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "手机号不能为空！";
                    res.Data = null;
                    return res;
                }
                #endregion
                var user = TjCommon.GetUser(client);
                // Advisers with this mobile are searched only within the caller's store. Data true
                // means the number is free to use.
                var clerkList = customerClerkBLL.GetEntitiesByQuery(new { customerId = user.CustomerId, mobile = data.Mobile }.ToJson());
                //过滤出当前customerId的用户,且手机号查询结果不为空
                if (clerkList.IsNotEmptyList())
                {
                    //新增传入id为空
                    if (data.CustomerClerkId.IsNotEmpty())
                    {
                        // When editing, the number is free only if every match is the adviser
                        // being edited. Any other adviser holding it gives false.
                        if (clerkList.Where(t => t.CustomerClerkId != data.CustomerClerkId).IsNotEmptyList())
                        {
                            res.Data = false;
                        }
                        else
                        {
                            res.Data = true;
                        }
                    }
                    else
                    {
                        // When creating (no adviser id), any existing adviser with this mobile
                        // makes the number unavailable.
                        res.Data = false;
                    }
                }
                else
                {
                    res.Data = true;
                }

            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
        #endregion


        #endregion
    }
}
