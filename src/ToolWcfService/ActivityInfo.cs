/*
 * Serves raffle activities, their tasks, awards and prize pools, verify-clerk permissions,
 * per-visitor activity accounts and limited-time special offers for the customer tied to the
 * current request. Most public methods follow the same sequence. They store the optional request
 * head in the instance field, resolve the user with TjCommon.GetUser and validate the request.
 * They then read the shared static cache under a key built from customer code and request ids,
 * query the business-logic objects on a miss, and write successful results back using one of three
 * configured expiry times. Exceptions are caught and returned as an error response. Several
 * methods chain and pass on the stored request head, so one instance carries the last head it was
 * given into later calls that omit it.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_StoreActivity;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static TALBEREN.Application.ToolEntity.Common.ConstSetting;
using StoreRaffleActivityBLL = Learun.Application.TwoDevelopment.TALBEREN_StoreActivity.StoreRaffleActivityBLL;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Per-request service object. Cache, data-service client and expiry settings are static and
    /// shared by every instance; the request head and business-logic objects belong to each
    /// instance.
    /// </summary>
    public class ActivityInfo
    {
        /// <summary>
        /// One cache shared by all instances and threads. Every cached method reads and writes its
        /// results through it.
        /// </summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary>
        /// Shared service client, rebuilt by any constructor call that finds it null or faulted.
        /// </summary>
        public static evrador_Client_References.ICyteVexCommonServiceReference.ICommon dataService = null;
        /// <summary>
        /// Expiry minutes for short-lived entries. Falls back to 1 when the setting is missing or
        /// not an integer; the same fallback rule gives 2 and 5 below.
        /// </summary>
        public static int DataExpireTime = Config.GetValue("DataExpireTime").ToIntOrNull() ?? 1;
        public static int LongDataExpireTime = Config.GetValue("LongDataExpireTime").ToIntOrNull() ?? 2;
        public static int StaticDataExpireTime = Config.GetValue("StaticDataExpireTime").ToIntOrNull() ?? 5;
        /// <summary>
        /// Request head of the caller. Every method that takes a Client argument overwrites it, and
        /// methods without one (GetProductConfig, GetSpecialMainAndConfig, GetFlashSaleInfo) read
        /// it, so those need an earlier call or the constructor to have set it.
        /// </summary>
        private RequestHead<ClientEntity> client;
        #region DataLayer
        /// <summary>
        /// Business-logic objects used by the query methods. On a fresh instance they are always
        /// null, so the constructor always creates new ones.
        /// </summary>
        public StoreRaffleActivityIBLL activityBLL;
        public StoreActivityAwardsIBLL activityAwardsBLL;
        public StoreActivityTaskIBLL activityTaskBLL;
        #endregion
        /// <summary>
        /// A null Client leaves the request-head field unset. Methods that read this.client.Data
        /// directly will then fail unless a later call supplies a head.
        /// </summary>
        public ActivityInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
            // The `as` cast gives null for a client that is not a WCF communication object, so the
            // comparison is false and the instance is kept. Only a null or Faulted channel is
            // replaced.
            if (dataService == null || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
            {
                dataService = new evrador_Client_References.ICyteVexCommonServiceReference.CommonClient();
            }
            if (activityBLL == null)
            {
                activityBLL = new StoreRaffleActivityBLL();
            }
            if (activityAwardsBLL == null)
            {
                activityAwardsBLL = new StoreActivityAwardsBLL();
            }
            if (activityTaskBLL == null)
            {
                activityTaskBLL = new StoreActivityTaskBLL();
            }
        }
        /// <summary>
        /// 获取当前福利部分
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResRaffleActivityModel> GetRaffleActivityModel(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            // Response created before the try block, so every early return and the catch block
            // hand back the same object.
            ResEntity<ResRaffleActivityModel> res = new ResEntity<ResRaffleActivityModel>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // This local `client` shadows the field. It holds the resolved user, whose
                // CustomerEnCode and CustomerId scope keys and queries, while this.client stays
                // the raw request head passed on to other helpers.
                var client = TjCommon.GetUser(this.client);

                // The null/empty check on data must come first, because reading ActivityId on a
                // null request would throw.
                if (data.IsEmpty() || data.ActivityId.IsEmpty())
                {
                    res.Msg = "请求数据不能为空!";
                    res.Code = EnumCode.提示错误;
                    return res;
                }
                // GetCurrAppId returning 2 selects enabled records (mark 1); any other app id
                // looks for records with mark 0. The same activity can therefore resolve
                // differently per app.
                var enabledMark = Common.StoreCommon.GetCurrAppId(this.client) == 2 ? 1 : 0;
                // The enabled mark is part of the key so the two app views never share an entry.
                // Example: customer code C01, activity A9, app id 2 gives
                // "…GetRaffleActivityModel_C01_A9_1".
                var key = "ToolWcfService_ActivityInfo_GetRaffleActivityModel_" + client.CustomerEnCode + "_" + data.ActivityId + "_" + enabledMark;
                // Constant switch kept in every method so caching can be turned off in one place
                // per method.
                bool isCache = true;
                if (isCache)
                {
                    var data1 = redisCache.GetCache<ResEntity<ResRaffleActivityModel>>(key);
                    if (data1 != null)
                    {
                        return data1;
                    }
                }

                // The filter is passed as JSON of an anonymous object. FirstOrDefault yields null
                // when no activity matches id, mark and customer.
                var raffleActivityModel = activityBLL.GetEntitiesByQuery(new { ActivityId = data.ActivityId, EnabledMark = enabledMark, CustomerId = client.CustomerId }.ToJson()).FirstOrDefault();

                res.Data = raffleActivityModel;

                res.Code = EnumCode.正常;
                // Only a found activity is cached, for LongDataExpireTime minutes (default 2). A
                // missing activity is re-queried on every call.
                if (isCache && raffleActivityModel.IsNotEmpty())
                {
                    redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(LongDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                // Overrides whatever message res.Error set, so the caller always sees this fixed
                // text on failure.
                res.Msg = "数据异常，请重新获取！";

            }
            return res;
        }
        /// <summary>
        /// 获取组合微页顶级部分
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResRaffleActivityFatModel> GetRaffleActivityFatModel(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            // Built outside the try block so the default-task branches below can return it with
            // only the task list filled.
            ResEntity<ResRaffleActivityFatModel> res = new ResEntity<ResRaffleActivityFatModel>();
            ResRaffleActivityFatModel raffleActivityFatModel = new ResRaffleActivityFatModel();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                // The activity id is not known yet on every path. It is appended further down,
                // once it has been resolved.
                var key = $"ToolWcfService_ActivityInfo_GetRaffleActivityFatModel_{client.CustomerEnCode}_{Common.StoreCommon.GetCurrAppId(this.client)}";


                // With no request at all, returns the system task templates (SystemMark 1,
                // EnabledMark 1). This path does not touch the cache.
                if (data.IsEmpty())
                {
                    var activityTaskModels = activityTaskBLL.GetEntitiesByQuery(new { SystemMark = 1, EnabledMark = 1 }.ToJson()).ToList();

                    if (activityTaskModels.IsNotEmptyList())
                    {
                        List<ResActivityTaskModel> activityTaskModelList = new List<ResActivityTaskModel>();
                        ResActivityTaskModel model = new ResActivityTaskModel();
                        activityTaskModels.ForEach(t =>
                        {
                            // Mutates the entities returned by the query in place. Clearing
                            // SystemMark and TaskId means the caller receives them detached from
                            // the system record.
                            t.SystemMark = 0;
                            t.TaskId = "";
                            activityTaskModelList.Add(t);
                        });
                        raffleActivityFatModel.ActivityTaskModels = activityTaskModelList;
                    }
                    res.Data = raffleActivityFatModel;
                    return res;
                }

                // Without an activity id, apps other than 2 get the system task templates. App 2
                // instead picks the customer's first online system activity and writes its id back
                // into data, so the key and queries below use it.
                if (data.ActivityId.IsEmpty())
                {
                    if (Common.StoreCommon.GetCurrAppId(this.client) != 2)
                    {
                        var activityTaskModels = activityTaskBLL.GetEntitiesByQuery(new { SystemMark = 1, EnabledMark = 1 }.ToJson()).ToList();

                        if (activityTaskModels.IsNotEmptyList())
                        {
                            List<ResActivityTaskModel> activityTaskModelList = new List<ResActivityTaskModel>();
                            ResActivityTaskModel model = new ResActivityTaskModel();
                            activityTaskModels.ForEach(t =>
                            {
                                t.SystemMark = 0;
                                t.TaskId = "";
                                activityTaskModelList.Add(t);
                            });
                            raffleActivityFatModel.ActivityTaskModels = activityTaskModelList;
                        }
                        res.Data = raffleActivityFatModel;
                        return res;
                    }
                    var raffleActivityModels = activityBLL.GetEntitiesByQuery(new { SystemMark = 1, EnabledMark = 1, OnLineMark = 1, CustomerId = client.CustomerId }.ToJson());
                    if (raffleActivityModels.IsNotEmptyList())
                    {
                        raffleActivityFatModel.RaffleActivityModel = raffleActivityModels.FirstOrDefault();
                        data.ActivityId = raffleActivityFatModel.RaffleActivityModel.ActivityId;
                    }
                    else
                    {
                        // No online activity is reported with a normal code and a message, and no
                        // data.
                        res.Msg = "暂未上线活动!";
                        res.Code = EnumCode.正常;
                        return res;
                    }
                }
                // Example: customer C01, app 2, activity A9 gives
                // "…GetRaffleActivityFatModel_C01_2_A9".
                key = key + "_" + data.ActivityId;
                bool isCache = true;
                if (isCache)
                {
                    var data1 = redisCache.GetCache<ResEntity<ResRaffleActivityFatModel>>(key);
                    if (data1 != null)
                    {
                        return data1;
                    }
                }

                var enabledMark = Common.StoreCommon.GetCurrAppId(this.client) == 2 ? 1 : 0;

                // Already filled when the activity was chosen in the no-id branch above. Otherwise
                // it is looked up by id with the app-dependent enabled mark.
                if (raffleActivityFatModel.RaffleActivityModel.IsEmpty())
                {
                    var raffleActivityModel = activityBLL.GetEntitiesByQuery(new { ActivityId = data.ActivityId, EnabledMark = enabledMark, CustomerId = client.CustomerId }.ToJson()).FirstOrDefault();
                    if (raffleActivityModel.IsNotEmpty())
                    {
                        raffleActivityFatModel.RaffleActivityModel = raffleActivityModel;
                    }
                }
                // Sorting happens in memory after the query: awards by SortCode, tasks by TaskNo.
                var activityAwardsModels = activityAwardsBLL.GetEntitiesByQuery(new { ActivityId = data.ActivityId }.ToJson()).ToList().OrderBy(t => t.SortCode).ToList();
                // Only tasks bound to this activity are read here. The system templates are used
                // only in the branches above.
                var activityTaskModels1 = activityTaskBLL.GetEntitiesByQuery(new { ActivityId = data.ActivityId, EnabledMark = enabledMark }.ToJson()).ToList().OrderBy(t => t.TaskNo).ToList();

                if (activityAwardsModels.IsNotEmpty())
                {
                    raffleActivityFatModel.ActivityAwardsModels = activityAwardsModels;
                }
                if (activityTaskModels1.IsNotEmpty())
                {
                    raffleActivityFatModel.ActivityTaskModels = activityTaskModels1;
                }

                res.Data = raffleActivityFatModel;

                // The whole response, including awards and tasks, is cached for LongDataExpireTime
                // minutes.
                if (isCache && raffleActivityFatModel.IsNotEmpty())
                {
                    redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(LongDataExpireTime));
                }

            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                // Overrides the message set by res.Error so callers see this fixed text.
                res.Msg = "数据获取出错！";
            }
            return res;
        }
        /// <summary>
        /// 获取系统默认配置的活动任务
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResActivityTaskModel>> GetResActivityTaskList(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResActivityTaskModel>> res = new ResEntity<List<ResActivityTaskModel>>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                // Writes into the caller's request object. GetResConsumserActivityTaskList relies
                // on the mutated CustomerId and marks when it later queries with the same object.
                data.CustomerId = client.CustomerId;

                bool isCache = true;
                // Base key. With an activity id it becomes customer/activity/app specific; without
                // one it becomes a "_Sys" entry shared by every customer.
                var key = "ToolWcfService_ActivityInfo_GetResActivityTaskList";
                if (data.IsEmpty())
                {
                    res.Msg = "请求数据不能为空!";
                    res.Code = EnumCode.提示错误;
                    return res;

                }

                // Enabled mark from the app id: 1 for app 2, else 0. It is overwritten with 1 when
                // no activity id is given.
                data.EnabledMark = Common.StoreCommon.GetCurrAppId(this.client) == 2 ? 1 : 0;
                if (data.ActivityId.IsNotEmpty())
                {
                    key += $"_{client.CustomerEnCode}_{data.ActivityId}_{Common.StoreCommon.GetCurrAppId(this.client)}";
                }
                else
                {
                    // No activity id means the system-defined tasks are wanted, so both marks are
                    // forced to 1.
                    data.SystemMark = 1;
                    data.EnabledMark = 1;
                    key += $"_Sys";
                }


                if (isCache)
                {
                    var data1 = redisCache.GetCache<ResEntity<List<ResActivityTaskModel>>>(key);
                    if (data1 != null)
                    {
                        return data1;
                    }
                }
                StoreActivityTaskBLL task = new StoreActivityTaskBLL();
                //优先使用当次的活动任务
                var taskModels = task.GetEntitiesByQuery(new { EnabledMark = data.EnabledMark, SystemMark = data.SystemMark, ActivityId = data.ActivityId }.ToJson()).ToList();

                // Falls back to system tasks for the activity id, ignoring the enabled mark. This
                // fallback result is never cached, so the next call tries the precise query again.
                if (taskModels.IsEmptyList())
                {
                    //使用默认存在的活动任务
                    taskModels = task.GetEntitiesByQuery(new { ActivityId = data.ActivityId, SystemMark = 1 }.ToJson()).ToList();
                    isCache = false;
                }

                // An empty result leaves Data unset and writes nothing to the cache.
                if (taskModels.IsNotEmptyList())
                {
                    res.Data = taskModels;
                    res.RecordCount = taskModels.Count;
                    if (isCache)
                    {
                        // Expiry is read from configuration on each write rather than from the
                        // static LongDataExpireTime field.
                        redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                    }
                }
            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                res.Msg = "数据获取出错！";

            }
            return res;
        }
        public ResEntity<List<ResActivityTaskModel>> GetResConsumserActivityTaskList(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResActivityTaskModel>> res = new ResEntity<List<ResActivityTaskModel>>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // The consumer's unique id and the activity id are both required before the user
                // is resolved.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Code = EnumCode.提示错误;
                    return res;
                }
                if (data.ActivityId.IsEmpty())
                {
                    res.Msg = "活动主体不能为空!";
                    res.Code = EnumCode.提示错误;
                    return res;
                }
                var client = TjCommon.GetUser(this.client);
                data.CustomerId = client.CustomerId;
                bool isCache = true;
                // Cached per customer, consumer and activity, because award counts differ for each
                // consumer.
                var key = "ToolWcfService_ActivityInfo_GetResConsumserActivityTaskList_" + client.CustomerEnCode + "_" + data.UniqueId + "_" + data.ActivityId;

                if (isCache)
                {
                    var data1 = redisCache.GetCache<ResEntity<List<ResActivityTaskModel>>>(key);
                    if (data1 != null)
                    {
                        return data1;
                    }
                }
                ZJCommonInfo zJCommon = new ZJCommonInfo(this.client);

                // Resolves the consumer's main record. Its id scopes the order and share counts
                // below, and any failure is returned as a prompt error with the helper's message.
                var mainModel = zJCommon.GetResConsumerMainModel(new ReqConsumerModel { UniqueId = data.UniqueId }, this.client);

                if (mainModel.Code != EnumCode.正常)
                {
                    res.Msg = mainModel.Msg;
                    res.Code = EnumCode.提示错误;
                    return res;
                }
                var resConsumerMain = mainModel.Data;
                // Reuses the task-list method with the same data. That call fills CustomerId and
                // the enabled/system marks on data; its Data is null on failure or when no tasks
                // exist.
                var taskModels = GetResActivityTaskList(data).Data;
                List<ResActivityTaskModel> resTaskModels = new List<ResActivityTaskModel>();
                if (taskModels.IsNotEmptyList())
                {
                    // Queries the activity with the whole mutated request. Its StartDate and
                    // EndDate bound the counting window for both task kinds.
                    var resRaffleActivity = activityBLL.GetEntitiesByQuery(data.ToJson()).FirstOrDefault();

                    // Computes AwardCount for one task. Only the two TaskNo values handled in the
                    // switch produce an entry; every other task is left out of the result.
                    Func<ResActivityTaskModel, List<ResActivityTaskModel>> action = taskModel =>
                    {
                        try
                        {

                            switch (taskModel.TaskNo)
                            {
                                case "E6EA99BF":
                                    var count = new StoreClientOrderBLL().GetStoreOrderNum(new
                                    {
                                        OrderType = 1,
                                        CustomerId = client.CustomerId,
                                        ConsumerType = 1,
                                        ConsumerId = resConsumerMain.ConsumerMainId,
                                        StartDate = resRaffleActivity.StartDate,
                                        EndDate = resRaffleActivity.EndDate
                                    }.ToJson());
                                    // The count is capped at TotalMaxCount. Example: 7 orders with
                                    // TotalMaxCount 5 gives AwardCount 5; 3 orders gives 3.
                                    taskModel.AwardCount = count;
                                    if (taskModel.TotalMaxCount < count)
                                    {
                                        taskModel.AwardCount = taskModel.TotalMaxCount;
                                    }
                                    // Tasks run concurrently and List<T> is not thread-safe, so
                                    // every add to the shared result list is locked.
                                    lock (resTaskModels)
                                    {
                                        resTaskModels.Add(taskModel);
                                    }
                                    break;
                                case "14157DC5":

                                    // Same capping rule as above, applied to the consumer's share
                                    // count in the activity window.
                                    var scount = new ClientConsumerMainBLL().GetConsumerShareNum(new { ConsumerType = 1, CustomerId = client.CustomerId, ConsumerId = resConsumerMain.ConsumerMainId, StartDate = resRaffleActivity.StartDate, EndDate = resRaffleActivity.EndDate }.ToJson());
                                    taskModel.AwardCount = scount;
                                    if (taskModel.TotalMaxCount < scount)
                                    {
                                        taskModel.AwardCount = taskModel.TotalMaxCount;
                                    }
                                    lock (resTaskModels)
                                    {
                                        resTaskModels.Add(taskModel);
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing task is logged and swallowed, so it is simply missing from
                            // the result rather than failing the whole request.
                            Learun.Util.Utils.Info("GetConsumserActivityTaskList_Func", "ErrMsg:=" + ex.Message);

                        }
                        return resTaskModels;
                    };

                    var tasks = new List<Task>();
                    // Each index starts its own Task.Run. The task handles are gathered under a
                    // lock because Parallel.For invokes the body from several threads.
                    Parallel.For(0, taskModels.Count, i =>
                    {
                        var task = Task.Run(() =>
                        {
                            action(taskModels[i]);
                        });
                        lock (tasks)
                        {
                            tasks.Add(task);
                        }
                    });

                    // Blocks until every started task finishes, so resTaskModels is complete
                    // before it is sorted and counted.
                    Task.WaitAll(tasks.Where(t => t != null).ToArray());
                }

                // Tasks finish in any order, so the list is re-sorted by TaskNo to keep the output
                // stable.
                res.Data = resTaskModels?.OrderBy(t => t.TaskNo)?.ToList();
                res.RecordCount = resTaskModels.Count;
                if (isCache && resTaskModels.IsNotEmptyList())
                {
                    // Cached only when at least one task produced a count, for the DataExpireTime
                    // setting read at write time.
                    redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }


            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                res.Msg = "数据获取出错！";

            }

            return res;
        }
        /// <summary>
        /// 获取系统默认配置的活动奖励
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResActivityAwardsModel>> GetResActivityAwardsModels(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResActivityAwardsModel>> res = new ResEntity<List<ResActivityAwardsModel>>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                data.CustomerId = client.CustomerId;

                bool isCache = true;
                // Key scoped by customer code, then extended with the activity id. Example:
                // "…GetResActivityAwardsModels_C01_A9".
                var key = "ToolWcfService_ActivityInfo_GetResActivityAwardsModels_" + client.CustomerEnCode;
                if (data.IsEmpty())
                {
                    res.Msg = "请求数据不能为空！";
                    res.Code = EnumCode.提示错误;
                    return res;
                }

                // Consumer authorization is demanded only when the request head's AppId is "31";
                // other apps may omit UniqueId.
                if (data.UniqueId.IsEmpty() && this.client.AppId == "31")
                {
                    res.Msg = "请先完成微信授权!";
                    res.Code = EnumCode.提示错误;
                    return res;
                }
                if (data.ActivityId.IsEmpty())
                {
                    res.Msg = "活动主体不能为空!";
                    res.Code = EnumCode.提示错误;
                    return res;
                }

                if (data.ActivityId.IsNotEmpty())
                {
                    key = key + "_" + data.ActivityId;

                }

                if (isCache)
                {
                    // This entry stores the bare list, not the response wrapper. A hit rebuilds
                    // Data and RecordCount from it.
                    var data1 = redisCache.GetCache<List<ResActivityAwardsModel>>(key);
                    if (data1 != null)
                    {
                        res.Data = data1;
                        res.RecordCount = data1.Count;
                        return res;
                    }
                }

                // Filters with the full request JSON, so any other populated request fields also
                // narrow the result.
                var activityAwardsModels = activityAwardsBLL.GetEntitiesByQuery(data.ToJson()).ToList();
                res.Data = activityAwardsModels;

                if (isCache && activityAwardsModels.IsNotEmptyList())
                {
                    // Kept for StaticDataExpireTime minutes (default 5), longer than most entries
                    // here.
                    redisCache.WriteCache(activityAwardsModels, key, DateTime.Now.AddMinutes(StaticDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                res.Msg = "数据获取出错！";

            }

            return res;
        }
        public ResEntity<List<ResActivityAwardsModel>> GetAwardsDrawNums(ReqAwardPrizeModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResActivityAwardsModel>> res = new ResEntity<List<ResActivityAwardsModel>>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                data.CustomerId = client.CustomerId;
                // No caching: draw counts are read live for the customer and activity on each
                // call.
                var models = new StoreAwardLogBLL().GetAwardsDrawNums(new { CustomerId = client.CustomerId, ActivityId = data.ActivityId }.ToJson());
                if (models.IsNotEmptyList())
                {
                    res.Data = models.ToList();
                    res.RecordCount = models.Count();
                }
                else
                {
                    // An empty list is returned instead of null when nothing was drawn, so callers
                    // can iterate without a null check.
                    res.Data = new List<ResActivityAwardsModel>();
                }

            }
            catch (Exception ex)
            {
                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                res.Msg = "数据获取出错！";

            }
            return res;
        }
        /// <summary>
        /// 活动奖品池
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<List<ResActivityPrizeModel>> GetResActivityPrizes(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResActivityPrizeModel>> res = new ResEntity<List<ResActivityPrizeModel>>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                bool isCache = true;
                data.CustomerId = client.CustomerId;
                // Only enabled prizes are ever listed, whatever the caller sent.
                data.EnabledMark = 1;
                // Base key per customer and app. Only the 推推 app extends and uses it.
                var key = $"ToolWcfService_ActivityInfo_GetResActivityPrizes_{client.CustomerEnCode}_{Common.StoreCommon.GetCurrAppId(this.client)}";
                if (data.IsEmpty())
                {
                    res.Msg = "请求数据不能为空！";
                    res.Code = EnumCode.提示错误;
                    return res;
                }
                if (data.UniqueId.IsEmpty() && this.client.AppId == "31")
                {
                    res.Msg = "请先完成微信授权!";
                    res.Code = EnumCode.提示错误;
                    return res;
                }
                // For the 推推 app an activity id is required. The pool is limited to the prizes of
                // that activity's awards, and each page is cached separately.
                if (Common.StoreCommon.GetCurrAppId(this.client) == (int)AppID.推推)
                {
                    if (data.ActivityId.IsEmpty())
                    {
                        res.Msg = "活动ID不能为空！";
                        res.Code = EnumCode.提示错误;
                        return res;
                    }

                    // Pagination JSON is part of the key, so page 1 and page 2 of the same
                    // activity are separate entries.
                    key = key + "_" + data.ActivityId + "_" + data.Pagination.ToJson();
                    var data1 = redisCache.GetCache<ResEntity<List<ResActivityPrizeModel>>>(key);
                    if (data1 != null)
                    {
                        return data1;
                    }

                    // Awards in the 谢谢参与 category are excluded. The remaining prize ids are joined
                    // with commas into PrizeIds, which then filters the prize query.
                    List<string> prizeIds = activityAwardsBLL.GetEntitiesByQuery(new { ActivityId = data.ActivityId }.ToJson()).ToList()
                        .Where(t => t.PrizeCategory != (int)PrizeCategory.谢谢参与).Select(t => t.PrizeId).ToList();
                    if (prizeIds.IsNotEmptyList())
                    {
                        data.PrizeIds = string.Join(",", prizeIds);
                    }

                }
                else
                {
                    // All other apps bypass the cache entirely.
                    isCache = false;
                }

                if (isCache)
                {
                    var data1 = redisCache.GetCache<ResEntity<List<ResActivityPrizeModel>>>(key);
                    if (data1 != null)
                    {
                        return data1;
                    }
                }
                var pagin = ConvertObject.ComparePage(data.Pagination);
                // When pagination is given without a sort field, results are ordered by
                // CreateDate.
                if (pagin != null && pagin.sidx.IsEmpty())
                {
                    pagin.sidx = "CreateDate";
                }
                var prizeModels = new StoreActivityPrizeBLL().GetEntitiesByQuery(data.ToJson(), pagin).ToList();
                if (prizeModels.IsNotEmptyList())
                {
                    res.Data = prizeModels.ToList();
                    // Total count preference: paged record total, else the number of
                    // comma-separated prize ids, else the list size. Example: no pagination and
                    // PrizeIds "p1,p2,p3" gives 3 even if only 2 prizes came back.
                    res.RecordCount = pagin != null ? pagin.records : data.PrizeIds.IsNotEmpty() ? data.PrizeIds.Split(',').Length : prizeModels.Count;

                    if (isCache)
                    {
                        redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }
                }
            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                res.Msg = "数据获取出错！";

            }
            return res;
        }
        /// <summary>
        /// 接供给出权限的 第三方奖品、优惠券
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<List<ResActivityPrizeModel>> GetFilteredPrizes(ReqAwardPrizeModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResActivityPrizeModel>> res = new ResEntity<List<ResActivityPrizeModel>>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                bool isCache = true;
                data.CustomerId = client.CustomerId;
                data.EnabledMark = 1;
                var key = "ToolWcfService_ActivityInfo_GetFilteredPrizes_" + client.CustomerEnCode;
                if (data.IsEmpty())
                {
                    res.Msg = "请求数据不能为空！";
                    res.Code = EnumCode.提示错误;
                    return res;
                }
                // A prize type must be chosen before anything is queried.
                if (data.PrizeType.IsEmpty())
                {
                    res.Msg = "请先选择奖品类别!";
                    res.Code = EnumCode.提示错误;
                    return res;
                }
                // Only the coupon category is cached, under a key ending in the type number; every
                // other type is read live.
                if (data.PrizeType == (int)PrizeCategory.优惠券)
                {
                    key = key + $"_{data.PrizeType}";
                }
                else
                {
                    isCache = false;
                }

                if (isCache)
                {
                    var data1 = redisCache.GetCache<ResEntity<List<ResActivityPrizeModel>>>(key);
                    if (data1 != null)
                    {
                        return data1;
                    }
                }
                StoreActivityPrizeBLL activityPrize = new StoreActivityPrizeBLL();
                List<ResActivityPrizeModel> prizeModels = null;
                // Only coupon and third-party-platform types are queried. Any other type leaves
                // prizeModels null, so no data is returned.
                if (data.PrizeType == (int)PrizeCategory.优惠券 || data.PrizeType == (int)PrizeCategory.第三方外部平台)
                {
                    prizeModels = activityPrize.GetEntitiesByQuery(new { CustomerId = client.CustomerId, EnabledMark = 1, PrizeType = data.PrizeType }.ToJson()).ToList();
                }
                if (prizeModels.IsNotEmptyList())
                {
                    res.Data = prizeModels;
                    res.RecordCount = prizeModels.Count;

                    if (isCache)
                    {
                        redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }
                }
            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                res.Msg = "数据获取出错！";

            }
            return res;
        }
        /// <summary>
        /// 查询当前活动核销权限配置
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResVerifyClerkConfigModel>> GetVerifyClerkConfigList(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResVerifyClerkConfigModel>> res = new ResEntity<List<ResVerifyClerkConfigModel>>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                data.CustomerId = client.CustomerId;

                bool isCache = true;
                // One entry per customer code, shared by every activity and request of that
                // customer.
                var key = "ToolWcfService_ActivityInfo_GetVerifyClerkConfigList_" + client.CustomerEnCode;
                if (isCache)
                {
                    // The cached value is the bare list. Only a non-empty list counts as a hit.
                    var data1 = redisCache.GetCache<List<ResVerifyClerkConfigModel>>(key);
                    if (data1.IsNotEmptyList())
                    {
                        res.Data = data1;
                        res.RecordCount = data1.Count;
                        return res;
                    }
                }

                // Only the 推推 app writes results back to the cache; other apps still read it
                // above.
                if (Common.StoreCommon.GetCurrAppId(this.client) != (int)AppID.推推)
                {
                    isCache = false;
                }

                // Enabled configurations come first, then newest first by CreateDate.
                var models = new StoreVerifyClerkConfigBLL().GetEntitiesByQuery(data.ToJson()).OrderByDescending(t => t.EnabledMark).ThenByDescending(t => t.CreateDate).ToList();

                if (models.IsNotEmptyList())
                {
                    res.Data = models;
                    res.RecordCount = models.Count;

                    if (isCache)
                    {
                        redisCache.WriteCache(models, key, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }
                }
            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                res.Msg = "数据获取出错！";

            }

            return res;
        }

        /// <summary>
        /// 顾问核销权限
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<int> GetVerifyClerkMark(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            // Data is 1 when the consumer is a clerk with an enabled verify configuration and 0 in
            // every other answered case; a negative answer still uses a normal code.
            ResValueEntity<int> res = new ResValueEntity<int>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Code = EnumCode.提示错误;
                    return res;
                }

                var client = TjCommon.GetUser(this.client);
                bool isCache = true;

                // Keyed per customer and consumer unique id.
                var key = "ToolWcfService_ActivityService_GetVerifyClerkMark_" + client.CustomerEnCode + "_" + data.UniqueId;
                if (isCache)
                {
                    var data1 = redisCache.GetCache<ResValueEntity<int>>(key);
                    if (data1 != null)
                    {
                        // Re-applies ToInt to the cached value after it is read back from the
                        // cache.
                        data1.Data = data1.Data.ToInt();
                        return data1;
                    }
                }
                ZJCommonInfo zJCommon = new ZJCommonInfo(this.client);

                // A consumer who is not a clerk gets 0 with a normal code. This answer is not
                // cached, so becoming a clerk takes effect on the next call.
                var customerClerkModelResult = zJCommon.GetCustomerClerkModel(new ReqConsumerModel { UniqueId = data.UniqueId });

                if (customerClerkModelResult.Code != EnumCode.正常)
                {
                    res.Code = EnumCode.正常;
                    res.Data = 0;
                    res.Msg = "用户非顾问！";
                    return res;
                }

                var customerClerkModel = customerClerkModelResult.Data;

                // Reuses the configuration list for the same customer through the already stored
                // request head.
                var verifyClerkConfigResult = GetVerifyClerkConfigList(data);
                if (verifyClerkConfigResult.Code != EnumCode.正常)
                {
                    res.Data = 0;
                    res.Msg = verifyClerkConfigResult.Msg;
                    res.Code = EnumCode.正常;
                    return res;
                }

                var verifyClerkConfigList = verifyClerkConfigResult.Data;

                // With no configuration at all, 0 is cached for StaticDataExpireTime minutes, read
                // from configuration.
                if (!verifyClerkConfigList.IsNotEmptyList())
                {
                    res.Data = 0;
                    res.Code = EnumCode.正常;
                    if (isCache)
                    {
                        redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(Config.GetValue("StaticDataExpireTime").ToInt()));
                    }
                    return res;
                }
                // Permission needs an enabled entry whose CustomerClerkId matches this clerk. A
                // denial is returned uncached.
                if (verifyClerkConfigList.FirstOrDefault(t => t.EnabledMark == 1 && t.CustomerClerkId == customerClerkModel.CustomerClerkId).IsEmpty())
                {
                    res.Data = 0;
                    res.Msg = "该顾问无核销权限！";
                    res.Code = EnumCode.正常;
                    return res;
                }

                res.Data = 1;
                res.Code = EnumCode.正常;
                res.Msg = "获取成功！";

                if (isCache)
                {
                    // A granted permission is cached with the same static expiry as the
                    // empty-configuration answer.
                    redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(Config.GetValue("StaticDataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"));

                res.Msg = "数据异常，请稍后重试！";

            }
            return res;
        }
        /// <summary>
        /// 获取查询当前活动是否上线参与
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResValueEntity<bool> GetRaffleActivityLineMark(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            // Created through Create() so the response has its initial defaults, which are
            // returned unchanged if an exception occurs.
            ResValueEntity<bool> res = new ResValueEntity<bool>().Create();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                data.CustomerId = client.CustomerId;

                bool isCache = true;
                // The key depends only on the activity id, not the customer code.
                var key = "ToolWcfService_ActivityInfo_ActivityOnLineMark";
                if (data.IsEmpty() || data.ActivityId.IsEmpty())
                {
                    res.Code = EnumCode.提示错误;
                    res.Msg = "活动ID不能为空！";
                    return res;

                }

                if (data.ActivityId.IsNotEmpty())
                {
                    key = key + "_" + data.ActivityId;
                }



                if (isCache)
                {
                    ResValueEntity<bool> resValueEntity = redisCache.GetCache<ResValueEntity<bool>>(key);
                    if (resValueEntity != null)
                    {
                        return resValueEntity;
                    }
                }

                // Loaded by primary key. A missing activity makes the property reads below throw,
                // and the catch only logs it.
                var raffleActivityEntity = activityBLL.GetEntity(data.ActivityId);
                // Online means enabled, online-marked and a redemption end more than one minute
                // ahead. Example: end 3 minutes ahead gives true but is not cached; end 10 minutes
                // ahead gives true and is cached.
                if (raffleActivityEntity.EnabledMark == 1 && raffleActivityEntity.OnLineMark == 1 && raffleActivityEntity.RedemptionEndDate > DateTime.Now.AddMinutes(1))
                {
                    res.Data = true;
                    // The 5-minute margin keeps a cached "true" from outliving the redemption
                    // window by much, given the LongDataExpireTime default of 2 minutes.
                    if (raffleActivityEntity.RedemptionEndDate > DateTime.Now.AddMinutes(5) && isCache)
                    {
                        redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }
                }
                else
                {
                    // A false answer is never cached, so re-enabling an activity shows up
                    // immediately.
                    res.Data = false;
                }

            }
            catch (Exception ex)
            {
                // Only logged as a warning. The caller gets the response without a failure
                // message.
                Learun.Util.Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message);
            }

            return res;
        }
        /// <summary>
        /// 获取活动将用户信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResActiveAccountModel> GetResActiveAccountModel(ReqRaffleActivityModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResActiveAccountModel> res = new ResEntity<ResActiveAccountModel>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                if (data.IsEmpty() || data.VisitId.IsEmpty())
                {
                    res.Msg = "请求数据不能为空!";
                    res.Code = EnumCode.提示错误;
                    return res;

                }

                // Keyed by VisitId alone, without the customer code.
                var key = "ToolWcfService_ActivityInfo_GetResActiveAccountModel_" + data.VisitId;
                bool isCache = true;
                if (isCache)
                {
                    var data1 = redisCache.GetCache<ResActiveAccountModel>(key);
                    if (data1 != null)
                    {
                        res.Data = data1;
                        res.Code = EnumCode.正常;
                        res.Msg = "OK";
                        return res;
                    }
                }
                //加入量锁防止重复提交生成数据，在相应时间后释放
                lock (string.Intern(data.VisitId))
                {
                    // Marker entry recording that a request for this visitor ran within the last
                    // minute. When present, the thread waits 100 ms before re-reading the account
                    // cache.
                    var chacheKey = $"ToolWcfService_ActivityInfo_GetResActiveAccountModel_VisitId_{data.VisitId}";
                    if (redisCache.GetCache<string>(chacheKey).IsNotEmpty())
                    {
                        Thread.Sleep(100);
                    }
                    else
                    {
                        redisCache.WriteCache(data.VisitId, chacheKey, DateTime.Now.AddMinutes(1));
                    }

                    // Checks the cache again inside the lock, because a request that held the lock
                    // before may already have created and cached the account.
                    if (isCache)
                    {
                        var data1 = redisCache.GetCache<ResActiveAccountModel>(key);
                        if (data1 != null)
                        {
                            res.Data = data1;
                            res.Code = EnumCode.正常;
                            res.Msg = "OK";
                            return res;
                        }
                    }

                    StoreActiveAccountIBLL account = new StoreActiveAccountBLL();

                    // Looks for an existing account for this customer and visitor; a new one is
                    // created only when none exists.
                    var model = account.GetEntitiesByQuery(new { CustomerId = client.CustomerId, VisitId = data.VisitId }.ToJson()).FirstOrDefault();
                    if (model.IsEmpty())
                    {
                        // Category 2 is a member. For members, nickname and mobile come from the
                        // consumer record instead of the request user, and a failed lookup aborts
                        // without saving.
                        int category = Common.StoreCommon.GetCategoryId(this.client);
                        ActiveAccountEntity activeAccountEntity = new ActiveAccountEntity
                        {
                            CustomerId = client.CustomerId,
                            Category = category,
                            VisitId = data.VisitId,
                            NickName = client.Nickname,
                            Mobile = client.Mobile,
                            EnabledMark = 1,
                            GoldScore = 0,
                            Integral = 0,
                        };
                        //会员
                        if (category == 2)
                        {
                            ZJCommonInfo zJCommon = new ZJCommonInfo(this.client);
                            var consumerModel = zJCommon.GetResConsumerMainModel(new ReqConsumerModel { UniqueId = data.VisitId });
                            if (consumerModel.Code != EnumCode.正常)
                            {
                                res.Msg = consumerModel.Msg;
                                res.Code = EnumCode.提示错误;
                                return res;
                            }
                            activeAccountEntity.NickName = consumerModel.Data.NickName;
                            activeAccountEntity.Mobile = consumerModel.Data.Mobile;
                        }
                        // Create() prepares the entity before it is saved, and the response model
                        // is then mapped from the saved entity.
                        activeAccountEntity.Create();
                        account.SaveModel("", activeAccountEntity);

                        model = new ResActiveAccountModel();
                        CommonMethod.Mapper(activeAccountEntity, ref model);

                    }
                    res.Data = model;
                    res.Code = EnumCode.正常;
                    if (isCache && model.IsNotEmpty())
                    {
                        // Existing or new, the account is cached for StaticDataExpireTime minutes.
                        redisCache.WriteCache(model, key, DateTime.Now.AddMinutes(StaticDataExpireTime));
                    }
                }

            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"), "");

                res.Msg = "数据异常，请重新获取！";

            }

            return res;
        }
        /// <summary>
        /// 获取秒杀活动信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResLimitActivityFatModel> GetLimitActivityFatModel(ReqSpecialMainModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResLimitActivityFatModel> res = new ResEntity<ResLimitActivityFatModel>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var client = TjCommon.GetUser(this.client);
                var appId = Common.StoreCommon.GetCurrAppId(this.client);
                // App id and special id are joined without a separator. Example: app 2 with id S1
                // gives "…_C01_2S1"; with no id it ends in "_2".
                var key = $"ToolWcfService_ActivityInfo_GetLimitActivityFatModel_{client.CustomerEnCode}_{appId}{data?.SpecialMainId}";
                bool isCache = true;
                if (isCache)
                {
                    var resModel = redisCache.GetCache<ResEntity<ResLimitActivityFatModel>>(key);
                    if (resModel != null)
                    {
                        // A cached response stores a stale countdown, so LimitSecond is recomputed
                        // from EndDate on every hit.
                        resModel.Data.SpecialMainModel.LimitSecond = (resModel.Data.SpecialMainModel.EndDate.ToDate() - DateTime.Now).TotalSeconds.ToInt();
                        return resModel;
                    }
                }

                // A missing request is replaced so data.SpecialMainId can be read and assigned
                // below.
                data = data ?? new ReqSpecialMainModel();
                //进行中的秒杀活动（给出活动ID时只取该活动）
                {
                    // Enabled specials of MainType 2 for the customer. The null SpecialMainId of
                    // an empty request is serialized into the filter like any other field.
                    var specials = new StoreSpecialMainBLL().GetList(new { CustomerId = this.client.Data.CustomerId, MainType = 2, EnabledMark = 1, data.SpecialMainId }.ToJson()).ToList();
                    DateTime nowDate = DateTime.Now;
                    // Picks the first special whose window contains the current time.
                    var spcialMain = specials.Where(n => nowDate >= n.StartDate && nowDate <= n.EndDate).FirstOrDefault();
                    if (spcialMain.IsEmpty())
                    {
                        // No running special: a message and no data, with the response's default
                        // code.
                        res.Msg = "查无数据";
                        return res;
                    }
                    var resSpecialMainModel = new ResSpecialMainModel();
                    CommonMethod.Mapper(spcialMain, ref resSpecialMainModel);
                    data.SpecialMainId = spcialMain.SpecialMainId;
                    data.StyleMainId = spcialMain.StyleMainId;
                    resSpecialMainModel.LimitSecond = ((spcialMain.EndDate.Value - DateTime.Now).TotalSeconds).ToInt();
                    // Caching is allowed only when more than 5 minutes remain (which also
                    // satisfies the 1-minute check). Example: 3 minutes left means the response is
                    // not cached.
                    isCache = false;
                    if (spcialMain.EndDate.Value > DateTime.Now.AddMinutes(1))
                    {
                        if (spcialMain.EndDate.Value > DateTime.Now.AddMinutes(5))
                        {
                            isCache = true;
                        }
                    }

                    var zJCommon = new ZJCommonInfo(this.client);
                    // Fetches the style definitions and keeps the one matching this special's
                    // StyleMainId; null when none matches.
                    var specialStyleMain = zJCommon.GetResSpecialStyleMains("", this.client).Where(t => resSpecialMainModel.StyleMainId == t.StyleMainId).FirstOrDefault();

                    // Request heads with AppId "21" also get a navigation module pointing at the
                    // special's detail page with its id.
                    if (this.client.AppId == "21")
                    {
                        resSpecialMainModel.FunctionalModule = new StoreFunctionalModule
                        {
                            AppProjectId = 4,
                            ChannelKey = "WisdomScreen",
                            FunctionalCode = "LimitActiveDetail",
                            FunctionalMode = 3,
                            FunctionalValue = $"pages/ActivityTimeLimitBuy/index?specialMainId={spcialMain.SpecialMainId}",
                            ModuleCode = "__UNI__5DC44C0",
                            ModuleName = spcialMain.Title,
                            SortCode = 1,
                        };
                    }
                    ResLimitActivityFatModel limitActivityFatModel = new ResLimitActivityFatModel
                    {
                        SpecialMainModel = resSpecialMainModel,
                        SpecialStyleMainModel = specialStyleMain,

                    };
                    var products = this.GetProductConfig(new ReqQueryProductConfig
                    {
                        SpecialMainId = data.SpecialMainId
                    }, this.client);
                    // Only products with stock count toward TotalCount, and only the first three
                    // are listed.
                    var configs = products.Where(n => n.StockQuantity > 0);
                    limitActivityFatModel.TotalCount = configs.Count();
                    if (configs.IsNotEmptyList())
                    {
                        limitActivityFatModel.ProductInfoList = configs.Take(3).ToList();
                    }
                    res.Data = limitActivityFatModel;
                    res.Msg = "获取成功";
                    if (isCache)
                    {
                        // Expiry is the DataExpireTime setting read at write time.
                        redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                    }
                }


            }
            catch (Exception ex)
            {
                //记录错误日志

                res.Error(new Exception($"{ex.Message},ErrData:{data.ToJson()}"), new StackTrace().GetFrame(0).GetMethod().Name);

                // Overrides the message set by res.Error.
                res.Msg = "查无数据，请重新获取！";

            }
            return res;
        }
        /// <summary>
        /// 获取秒杀活动
        /// </summary>
        /// <param name="specialMainId"></param>
        /// <returns></returns>
        public ResSpecialMainModelInfo GetSpecialMainModelInfo(string specialMainId, bool isCache = false, RequestHead<ClientEntity> Client = null)
        {
            ResSpecialMainModelInfo resData = new ResSpecialMainModelInfo();
            SpecialMainEntity specialMain = null;
            // isCache routes through ZJCommonInfo using the given head or the stored one;
            // otherwise the entity is read directly by id.
            if (isCache)
            {
                specialMain = new ZJCommonInfo(Client ?? this.client).GetSpecialMainModel(new ReqSpecialMainModel { SpecialMainId = specialMainId }, false);
            }
            else
            {
                specialMain = new StoreSpecialMainBLL().GetEntity(specialMainId);
            }

            if (specialMain != null)
            {
                CommonMethod.Mapper(specialMain, ref resData);

                // Status from enabled mark and time: 2 enabled and running, 3 enabled and not
                // started, 4 enabled and ended, 1 disabled and not started, 5 everything else.
                // Example: a disabled special already running gives 5.
                if (resData.EnabledMark == 1 && DateTime.Now >= specialMain.StartDate && DateTime.Now <= specialMain.EndDate)
                {
                    resData.ActivityStatus = 2;
                }
                else if (resData.EnabledMark == 1 && DateTime.Now < specialMain.StartDate && DateTime.Now < specialMain.EndDate)
                {
                    resData.ActivityStatus = 3;
                }
                else if (resData.EnabledMark == 1 && DateTime.Now > specialMain.StartDate && DateTime.Now > specialMain.EndDate)
                {
                    resData.ActivityStatus = 4;
                }
                else if (resData.EnabledMark != 1 && DateTime.Now < specialMain.StartDate && DateTime.Now < specialMain.EndDate)
                {
                    resData.ActivityStatus = 1;
                }
                else
                {
                    resData.ActivityStatus = 5;
                }
                return resData;
            }
            // Returns null when no special exists for the id.
            return null;
        }
        public List<ProductConfigInfo> GetProductConfig(ReqQueryProductConfig data, RequestHead<ClientEntity> Client = null)
        {
            List<ProductConfigInfo> productConfigs = new List<ProductConfigInfo>();
            // Limit entries of the special. Each entry's DataId is a product id and its PriceValue
            // drives the discounted price.
            IEnumerable<LimitProductsEntity> limits = new StoreLimitProductsBLL().GetList(new { SpecialMainId = data.SpecialMainId }.ToJson());

            // Read with isCache false, straight from the database. Its DiscountType decides the
            // price formula below.
            var specialMain = GetSpecialMainModelInfo(data.SpecialMainId);

            var TALBEREN_WisdomBLL = new ZJDataInfoV2(this.client);

            var search = new ProductSearch
            {
                SearchString = data.Keyword,
                CustomerId = this.client.Data.CustomerId,
                MainStoneMark = 2,
                ProductId = limits.Select(n => n.DataId).ToList()
            };

            // Only the first page of 100 products is requested. A limit entry whose product is not
            // on that page gets no output entry.
            var product_result = TALBEREN_WisdomBLL.ProductList(new ReqProductList { Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination { Page = 1, Rows = 100 }, ProductSearch = search });
            List<ResProductList> products = new List<ResProductList>();
            if (product_result.Code == EnumCode.正常)
            {
                products = product_result.Data;
            }

            productConfigs = new List<ProductConfigInfo> { };
            foreach (var item in limits)
            {
                var result = products.Where(n => n.ProductId == item.DataId).FirstOrDefault();
                if (!result.IsEmpty())
                {
                    double disPrice = 0;
                    // Without a price value the normal sell price is kept. Type 1 is a fixed
                    // price, type 2 subtracts the value, type 3 applies it as a percentage; any
                    // other type leaves 0.
                    if (item.PriceValue == null || item.PriceValue == 0)
                    {
                        disPrice = result.SellPrice;
                    }
                    else
                    {
                        switch (specialMain.DiscountType)
                        {
                            case 1:
                                disPrice = Convert.ToDouble(item.PriceValue);
                                break;
                            case 2:
                                disPrice = result.SellPrice - Convert.ToDouble(item.PriceValue);
                                break;
                            case 3:
                                disPrice = result.SellPrice * (Convert.ToDouble(item.PriceValue) / 100);
                                break;
                        }
                    }
                    // Rounded down to a whole unit. Example: sell price 1999 with type 3 and value
                    // 80 gives 1599.2, then 1599; type 2 with value 300 gives 1699.
                    disPrice = Math.Floor(disPrice);

                    if (result != null)
                    {
                        // Original and cost prices take the product's maximum values, while
                        // SellPrice carries the computed discounted price.
                        productConfigs.Add(new ProductConfigInfo
                        {
                            LimitProductId = item.LimitProductId,
                            DataId = item.DataId,
                            DataCategory = item.DataCategory,
                            SpecialMainId = item.SpecialMainId,
                            PriceValue = item.PriceValue,
                            ProductId = result.ProductId,
                            CoverPicture = result.CoverPicture,
                            MaxGoldWeight = result.MaxGoldWeight,
                            MinGoldWeight = result.MinGoldWeight,
                            OriginalPrice = result.MaxSellPeice,
                            MarketPrice = item.MarketPrice,
                            Title = result.Title,
                            StockQuantity = result.StockQuantity,
                            MainStoneMark = result.MainStoneMark,
                            CostPrice = result.MaxCostPrice,
                            Tags = result.Tags,
                            DiscountType = specialMain.DiscountType,
                            SellPrice = disPrice,
                            GoodsNo = result.GoodsNo
                        });
                    }
                }
            }
            return productConfigs;
        }
        /// <summary>
        /// 限时特优专题活动
        /// </summary>
        /// <param name="isCache"></param>
        /// <returns></returns>
        public (SpecialMainEntity specialMain, List<LimitProductsEntity> limitProducts) GetSpecialMainAndConfig(bool isCache = false)
        {
            // Reads client.Data directly, so a request head must already be stored on this
            // instance.
            SpecialMainEntity storeSpecialMainEntity = new SpecialMainEntity();
            List<LimitProductsEntity> limits = new List<LimitProductsEntity>();
            if (isCache)
            {
                // The special and its limit products are cached under two separate keys, each
                // written when missed and each kept for StaticDataExpireTime minutes.
                var key = $"ToolWcfService_ActivityInfo_GetSpecialMainAndConfig_{client.Data.CustomerEnCode}";
                var templates = redisCache.GetCache<SpecialMainEntity>(key);
                if (templates != null)
                {
                    storeSpecialMainEntity = templates;
                }
                else
                {
                    // Filter used on a miss: MainType 1 with EnabledMark 2, plus the current time
                    // formatted as a string. The first match wins.
                    storeSpecialMainEntity = new StoreSpecialMainBLL().GetList(new { CustomerId = client.Data.CustomerId, MainType = 1, EnabledMark = 2, EndDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }.ToJson()).FirstOrDefault();

                    if (storeSpecialMainEntity.IsNotEmpty())
                    {
                        redisCache.WriteCache(storeSpecialMainEntity, key, DateTime.Now.AddMinutes(StaticDataExpireTime));
                    }
                }

                key = $"ToolWcfService_ActivityInfo_GetSpecialMainAndConfig_LimitProducts_{client.Data.CustomerEnCode}";
                var tmp = redisCache.GetCache<List<LimitProductsEntity>>(key);
                // When the special is null and no cached limits exist, limits stays an empty list.
                if (tmp != null)
                {
                    limits = tmp;
                }
                else if (storeSpecialMainEntity != null)
                {
                    limits = new StoreLimitProductsBLL().GetList(new { SpecialMainId = storeSpecialMainEntity.SpecialMainId }.ToJson()).ToList();

                    if (limits.IsNotEmptyList())
                    {
                        redisCache.WriteCache(limits, key, DateTime.Now.AddMinutes(StaticDataExpireTime));
                    }
                }
            }
            else
            {
                // Uncached path using the same filter and the same follow-up limit query.
                storeSpecialMainEntity = new StoreSpecialMainBLL().GetList(new { CustomerId = client.Data.CustomerId, MainType = 1, EnabledMark = 2, EndDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }.ToJson()).FirstOrDefault();

                if (storeSpecialMainEntity != null)
                {
                    limits = new StoreLimitProductsBLL().GetList(new { SpecialMainId = storeSpecialMainEntity.SpecialMainId }.ToJson()).ToList();
                }
            }

            return (storeSpecialMainEntity, limits);
        }
        /// <summary>
        /// 获取限时特惠信息
        /// </summary>
        /// <returns></returns>
        public List<FlashSaleInfo> GetFlashSaleInfo(IEnumerable<string> productIds)
        {
            // Uses the cached special and limits, so price changes appear only after those entries
            // expire.
            var responses = GetSpecialMainAndConfig(true);
            var specialMain = responses.specialMain;
            var limits = responses.limitProducts;
            List<FlashSaleInfo> flashSaleInfos = new List<FlashSaleInfo>();
            // Without a special, every product is skipped and an empty list is returned.
            if (specialMain != null)
            {
                foreach (var item in productIds)
                {
                    // Only product ids that appear among the limit entries produce output; the
                    // first matching entry is used.
                    if (limits.Any(n => n.DataId == item))
                    {
                        var limit = limits.Where(n => n.DataId == item).FirstOrDefault();
                        double disPrice = 0;
                        // Only discount type 1 (fixed price) is computed here; every other type
                        // leaves the discounted price at 0.
                        switch (specialMain.DiscountType)
                        {
                            case 1:
                                disPrice = Convert.ToDouble(limit.PriceValue);
                                break;
                        }

                        disPrice = Math.Floor(disPrice);

                        // Style lookups run once per matching product, inside the loop.
                        ZJCommonInfo zJCommon = new ZJCommonInfo(client);
                        var specialStyleMain = zJCommon.GetResSpecialStyleMains(string.Empty).Where(n => n.StyleMainId == specialMain.StyleMainId).FirstOrDefault();
                        // Takes the DataCategory 2 detail of the special's style. Its
                        // ForegroundImage becomes the product's detail backdrop.
                        var style = zJCommon.GetResSpecialStyleDetails("", client).Where(t => t.DataCategory == 2 && specialStyleMain.StyleMainId == t.StyleMainId).FirstOrDefault();


                        FlashSaleInfo info = new FlashSaleInfo
                        {
                            DiscountType = specialMain.DiscountType,
                            EndDate = specialMain.EndDate.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                            PriceValue = limit.PriceValue,
                            MarketPrice = limit.MarketPrice,
                            LimitSecond = ((specialMain.EndDate.Value - DateTime.Now).TotalSeconds).ToInt(),
                            ProductId = item,
                            DiscountedPrice = disPrice,
                            DetailBackdrop = style.ForegroundImage,
                        };

                        flashSaleInfos.Add(info);
                    }
                }
            }
            return flashSaleInfos;
        }

        public IEnumerable<ChannelDetailsEntity> GetChannelDetail(string channelCode, string customerId)
        {
            // Direct pass-through to the channel query for a channel code and customer, with no
            // caching.
            return new StoreActiveChannelsBLL().GetChannelDetails(new { ChannelCode = channelCode, CustomerId = customerId }.ToJson());
        }

        public List<ChannelDetailsExpandEntity> GetChannelDetailsExpan(string customerId, string specialMainId)
        {
            // Direct pass-through returning the expanded channel details of one special for a
            // customer, with no caching.
            return new StoreChannelDetailsExpandBLL().GetList(new { CustomerId = customerId, SpecialMainId = specialMainId }.ToJson()).ToList();
        }

    }
}
