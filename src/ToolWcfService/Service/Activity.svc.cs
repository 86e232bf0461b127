/*
 * Implements the activity service operations that save an activity task and that read and write
 * the per-customer configuration of which clerks may perform verification (核销). Every method first
 * calls VerificationHelp().Verification(), stores the result in the class-level client member, and
 * returns that error at once if it is not 请求成功. Reads are served from redisCache under keys built
 * from user.CustomerEnCode, and the save methods remove those keys so the next read rebuilds them
 * from ActivityInfo or StoreVerifyClerkConfigBLL. Exceptions are caught and returned as a
 * ResEntity error that carries the method name, the serialized request and the exception message.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_StoreActivity;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ActivityService : IActivityService
    {
        #region 活动任务
        /// <summary>
        /// 新增或修改活动任务信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity UpdateActivityTaskModel(ReqActivityTaskModel data)
        {
            ResEntity res = new ResEntity();

            // Verification has to run before anything else, because the client it returns is later
            // passed to TjCommon.GetUser and ActivityInfo.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.请求成功)
            {
                res.Error(client);
                return res;
            }

            try
            {
                // Because || short-circuits, ResActivityTaskModel is only read once data itself
                // has passed the first check.
                if (data.IsEmpty() || data.ResActivityTaskModel.IsEmpty())
                {
                    res.Msg = "请求对象不能为空！";
                    res.Code = EnumCode.请求异常;
                    return res;
                }

                if (data.ResActivityTaskModel.ActivityId.IsEmpty())
                {
                    res.Msg = "活动ID不能为空，请先创建活动！";
                    res.Code = EnumCode.请求异常;
                    return res;
                }

                if (data.ResActivityTaskModel.TaskNo.IsEmpty())
                {
                    res.Msg = "活动任务编号不能为空！";
                    res.Code = EnumCode.请求异常;
                    return res;
                }

                // A count is required only for an enabled task (EnabledMark 1), so a disabled task
                // may be saved without one.
                if (data.ResActivityTaskModel.TotalMaxCount.IsEmpty() && data.ResActivityTaskModel.EnabledMark == 1)
                {
                    res.Msg = "活动可参与次数不能为空！";
                    res.Code = EnumCode.请求异常;
                    return res;
                }

                // Together with the next check, this keeps the count between 0 and 99,999,999
                // inclusive; for example, 100000000 is rejected here and -1 by the next check.
                if (data.ResActivityTaskModel.TotalMaxCount > 99999999)
                {
                    res.Msg = "活动可参与次数不能大于99,999,999！";
                    res.Code = EnumCode.请求异常;
                    return res;
                }

                if (data.ResActivityTaskModel.TotalMaxCount < 0)
                {
                    res.Msg = "活动可参与次数不能小于0！";
                    res.Code = EnumCode.请求异常;
                    return res;
                }

                var resData = data.ResActivityTaskModel;
                ClientEntity user = TjCommon.GetUser(client);
                ActivityInfo activityInfo = new ActivityInfo(client);
                ActivityTaskEntity activityTaskEntity = new ActivityTaskEntity();
                // Mapper copies the request model's fields onto the new entity passed by ref, so
                // any TaskId or SystemMark the client sent arrives on the entity.
                CommonMethod.Mapper(resData, ref activityTaskEntity);

                // A task with no TaskId, or one marked SystemMark 1, is sent to SaveEntity with a
                // blank key, a fresh CreateDate and SystemMark 0, the same as a brand-new task.
                if (activityTaskEntity.TaskId.IsEmpty() || activityTaskEntity.SystemMark == 1)    // 新增
                {
                    activityTaskEntity.TaskId = "";
                    activityTaskEntity.CreateDate = DateTime.Now;
                    activityTaskEntity.SystemMark = 0;
                }

                if (activityTaskEntity.DateCategory.IsEmpty())
                {
                    // An omitted date category is stored as 0 rather than left empty.
                    activityTaskEntity.DateCategory = 0;
                }

                // MaxCount is overwritten with TotalMaxCount on every save, so any MaxCount value
                // in the request is discarded.
                activityTaskEntity.MaxCount = activityTaskEntity.TotalMaxCount;
                activityInfo.activityTaskBLL.SaveEntity(activityTaskEntity.TaskId, activityTaskEntity);

                // The task-list cache for this activity exists in variants 1 and 2, and the
                // single-task cache is keyed both by id and by number, so all four keys are
                // cleared after the save.
                redisCache.RemoveCache($"ToolWcfService_ActivityInfo_GetResActivityTaskList_{user.CustomerEnCode}_{activityTaskEntity.ActivityId}_{1}");
                redisCache.RemoveCache($"ToolWcfService_ActivityInfo_GetResActivityTaskList_{user.CustomerEnCode}_{activityTaskEntity.ActivityId}_{2}");
                redisCache.RemoveCache($"ToolWcfService_ActivityService_GetActivityTaskModel_{user.CustomerEnCode}_{activityTaskEntity.TaskId}");
                redisCache.RemoveCache($"ToolWcfService_ActivityService_GetActivityTaskModel_{user.CustomerEnCode}_{activityTaskEntity.TaskNo}");
                res.Code = EnumCode.请求成功;
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                // Frame 0 of a new StackTrace names the current method. Msg is set after Error so
                // the caller sees the generic text, while the detailed message stays in the error.
                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"));
                res.Msg = "数据异常，请稍后重试！";
            }

            return res;
        }
        #endregion

        #region 九宫格
        /// <summary>
        /// 获取 核销权限配置 列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResVerifyClerkConfigModel>> GetVerifyClerkConfigList(ReqRaffleActivityModel data)
        {
            ResEntity<List<ResVerifyClerkConfigModel>> res = new ResEntity<List<ResVerifyClerkConfigModel>>();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.请求成功)
            {
                res.Error(client);
                return res;
            }

            ActivityInfo activityInfo = new ActivityInfo(client);
            // This method delegates to ActivityInfo and has no try/catch of its own, unlike the
            // other methods in this class.
            res = activityInfo.GetVerifyClerkConfigList(data);
            return res;
        }

        /// <summary>
        /// 获取 核销人员 列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResVerifyClerkModel>> GetVerifyClerkList(ReqRaffleActivityModel data)
        {
            ResEntity<List<ResVerifyClerkModel>> res = new ResEntity<List<ResVerifyClerkModel>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.请求成功)
            {
                res.Error(client);
                return res;
            }

            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                // isCache is fixed at true, so both the cache read and the cache write always run.
                bool isCache = true;
                string redisKey = $"ToolWcfService_ActivityService_GetVerifyClerkList_{user.CustomerEnCode}";

                // 读取缓存
                if (isCache)
                {
                    var cache = redisCache.GetCache<List<ResVerifyClerkModel>>(redisKey);
                    // Only a non-empty cached list counts as a hit. An empty or missing list falls
                    // through to a rebuild from the database.
                    if (cache.IsNotEmptyList())
                    {
                        res.Data = cache.ToList();
                        res.RecordCount = cache.Count;
                        return res;
                    }
                }

                // The customer id is set before data is serialized as the query, so the
                // configuration lookup is limited to this customer.
                data.CustomerId = user.CustomerId;
                StoreVerifyClerkConfigBLL storeVerifyClerkConfigBLL = new StoreVerifyClerkConfigBLL();
                ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                // The clerk list is the base of the result. Every clerk appears in it, whether or
                // not a configuration row exists for that clerk.
                var clerkList = zJCommonInfo.GetResCustomerClerkList(new ReqConsumerModel());   // 获取顾问列表
                if (clerkList.IsNotEmptyList())
                {
                    var configList = storeVerifyClerkConfigBLL.GetEntitiesByQuery(data.ToJson()).ToList();
                    List<ResVerifyClerkModel> cModelList = new List<ResVerifyClerkModel>();
                    ResVerifyClerkModel cModel = new ResVerifyClerkModel();
                    // Each clerk is marked EnabledMark 1, with its config id and create date, when
                    // a configuration row has the same CustomerClerkId, and 0 otherwise. For
                    // example, with clerks A, B and C and a row only for B, only B comes back
                    // enabled.
                    foreach (var item in clerkList)
                    {
                        CommonMethod.Mapper(item, ref cModel);
                        cModel.EnabledMark = 0;
                        var c = configList.FirstOrDefault(t => t.CustomerClerkId == item.CustomerClerkId);
                        if (c.IsNotEmpty())
                        {
                            cModel.VerifyClerkConfigId = c.VerifyClerkConfigId;
                            cModel.EnabledMark = 1;
                            cModel.CreateDate = c.CreateDate;
                        }
                        cModelList.Add(cModel);
                        // A new instance is created after each Add so that the list entries are
                        // separate objects and not one object changed repeatedly.
                        cModel = new ResVerifyClerkModel();
                    }

                    // cModelList has one entry per clerk, so here it is never empty. Data and
                    // RecordCount are set and the list is cached for LongDataExpireTime minutes.
                    if (cModelList.IsNotEmptyList() && isCache)
                    {
                        res.RecordCount = cModelList.Count;
                        redisCache.WriteCache(cModelList, redisKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                        res.Data = cModelList.ToList();
                    }
                }
                else
                {
                    // Without any configured clerks there is nothing to build, so the method
                    // returns an error that asks for the clerks to be set up first.
                    res.Msg = "请先完成顾问配置！";
                    res.Code = EnumCode.请求异常;
                    return res;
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
        /// 获取 核销权限配置 实体
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResVerifyClerkConfigModel> GetVerifyClerkConfigModel(ReqRaffleActivityModel data)
        {
            ResEntity<ResVerifyClerkConfigModel> res = new ResEntity<ResVerifyClerkConfigModel>();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.请求成功)
            {
                res.Error(client);
                return res;
            }

            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                bool isCache = true;
                // This key holds the whole configuration list for the customer. Both save methods
                // remove it.
                string redisKey = $"ToolWcfService_ActivityService_GetVerifyClerkConfigList_{user.CustomerEnCode}";

                if (data.VerifyClerkConfigId.IsEmpty())
                {
                    res.Msg = "配置ID不能为空！";
                    res.Code = EnumCode.请求异常;
                    res.Data = null;
                    return res;
                }

                // 查询缓存
                if (isCache)
                {
                    var cache = redisCache.GetCache<List<ResVerifyClerkConfigModel>>(redisKey);
                    if (cache.IsNotEmptyList())
                    {
                        // On a cache hit the database is not queried. The result is the matching
                        // config, or null if the id is not in the cached list, and Code is left at
                        // its default.
                        res.Data = cache.FirstOrDefault(t => t.VerifyClerkConfigId == data.VerifyClerkConfigId);
                        return res;
                    }
                }

                StoreVerifyClerkConfigBLL storeVerifyClerkConfigBLL = new StoreVerifyClerkConfigBLL();
                if (data.EnabledMark.IsEmpty())
                {
                    // When the caller gives no EnabledMark, it becomes 1 for app id 2 and 0 for
                    // any other app, before data is serialized as the query.
                    data.EnabledMark = Common.StoreCommon.GetCurrAppId(client) == 2 ? 1 : 0;     // 新零售不需要“核销”按钮
                }
                var configList = storeVerifyClerkConfigBLL.GetEntitiesByQuery(data.ToJson()).ToList();

                if (configList.IsNotEmptyList())
                {
                    res.Data = configList.FirstOrDefault(t => t.VerifyClerkConfigId == data.VerifyClerkConfigId);
                    if (isCache)
                    {
                        // The key contains only CustomerEnCode, so the list cached here, filtered
                        // by this request's fields, also answers later calls that use other
                        // filters until a save removes it.
                        redisCache.WriteCache(configList, redisKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));    // 数据更新后 删除此缓存
                    }
                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}" + $"；Data={data.ToJson()}" + $"；ErrMsg={ex.Message}"));
                res.Msg = "数据异常，请重新获取！";
            }

            return res;
        }

        /// <summary>
        /// 保存 核销权限配置 实体
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity SaveVerifyClerkConfig(ReqVerifyClerkConfigModel data)
        {
            ResEntity res = new ResEntity();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.请求成功)
            {
                res.Error(client);
                return res;
            }

            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                if (data.ResVerifyClerkConfigModel.IsEmpty())
                {
                    res.Msg = "核销权限配置参数异常！";
                    res.Code = EnumCode.请求异常;
                    return res;
                }
                StoreVerifyClerkConfigBLL storeVerifyClerkConfigBLL = new StoreVerifyClerkConfigBLL();
                VerifyClerkConfigEntity entity = new VerifyClerkConfigEntity();
                CommonMethod.Mapper(data.ResVerifyClerkConfigModel, ref entity);

                // CustomerId always comes from the verified user and replaces any value mapped
                // from the request.
                entity.CustomerId = user.CustomerId;


                storeVerifyClerkConfigBLL.SaveModel(entity);

                // All three customer-level caches that depend on this configuration are cleared,
                // so the list, single-config and clerk reads rebuild with the new row.
                redisCache.RemoveCache($"ToolWcfService_ActivityInfo_GetVerifyClerkConfigList_{user.CustomerEnCode}");    // 删除缓存
                redisCache.RemoveCache($"ToolWcfService_ActivityService_GetVerifyClerkConfigList_{user.CustomerEnCode}");
                redisCache.RemoveCache($"ToolWcfService_ActivityService_GetVerifyClerkList_{user.CustomerEnCode}");

                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}；Data={data.ToJson()}；ErrMsg={ex.Message}"));
                res.Msg = "数据异常，请稍后重试！";
            }

            return res;
        }

        /// <summary>
        /// 批量保存核销权限配置列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity SaveVerifyClerkConfigList(ReqVerifyClerkConfigModel data)
        {
            ResEntity res = new ResEntity();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.请求成功)
            {
                res.Error(client);
                return res;
            }

            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                // A null or empty id list is rejected before anything is read or written.
                if (!data.CustomerClerkIds.IsNotEmptyList())
                {
                    res.Msg = "请求数据不存在！";
                    res.Code = EnumCode.请求异常;
                    return res;
                }
                data.CustomerId = user.CustomerId;

                StoreVerifyClerkConfigBLL storeVerifyClerkConfigBLL = new StoreVerifyClerkConfigBLL();

                // 1、获取已经配置的数据
                var configInfo = new ActivityInfo(client).GetVerifyClerkConfigList(new ReqRaffleActivityModel());
                if (configInfo.Code != EnumCode.请求成功)
                {
                    res.Msg = configInfo.Msg;
                    res.Code = EnumCode.请求异常;
                    return res;
                }
                var configList = configInfo.Data;
                List<string> oldCustomerClerkIds = configList?.Select(t => t.CustomerClerkId).ToList() ?? new List<string>();

                // The two set differences make this a sync to the requested list. For example,
                // existing {A, B} and requested {B, C} give delete {A} and insert {C}, and B is
                // left as it is.
                List<string> deleteCustomerClerkIds = oldCustomerClerkIds.Except(data.CustomerClerkIds).ToList();     // 要删除的
                List<string> insertCustomerClerkIds = data.CustomerClerkIds.Except(oldCustomerClerkIds).ToList();       // 要新增的

                // Deletion works on configuration ids, so each removed clerk id is mapped back to
                // the VerifyClerkConfigId of its row.
                List<string> deleteConfigIds = configList?.Where(t => deleteCustomerClerkIds.Contains(t.CustomerClerkId)).Select(t => t.VerifyClerkConfigId).ToList() ?? new List<string>();

                if (deleteConfigIds.IsNotEmptyList())
                {
                    Utils.Info("Info", $"{new StackTrace().GetFrame(0).GetMethod().Name}：{string.Join(",", deleteCustomerClerkIds)}");

                    // For each removed clerk, the per-WechatId verification-mark cache is cleared.
                    // The ?. on clerk keeps a clerk who is missing from the fetched list from
                    // throwing.
                    var clerkInfo = new ZJCommonInfo(client).GetResCustomerClerkList(new ReqConsumerModel());
                    foreach (var item in deleteCustomerClerkIds)
                    {
                        var clerk = clerkInfo.FirstOrDefault(t => t.CustomerClerkId == item);
                        redisCache.RemoveCache($"ToolWcfService_ActivityService_GetVerifyClerkMark_{user.CustomerEnCode}_{clerk?.WechatId}");
                    }
                }

                List<VerifyClerkConfigEntity> insertList = new List<VerifyClerkConfigEntity>();
                VerifyClerkConfigEntity configEntity = new VerifyClerkConfigEntity();
                foreach (var item in insertCustomerClerkIds)
                {
                    // Create() runs on each new entity before the clerk id is set. CustomerId is
                    // filled from the user only when Create has left it empty.
                    configEntity.Create();
                    configEntity.CustomerClerkId = item;
                    if (configEntity.CustomerId.IsEmpty())
                    {
                        configEntity.CustomerId = user.CustomerId;
                    }
                    insertList.Add(configEntity);
                    configEntity = new VerifyClerkConfigEntity();
                }

                // Inserts and deletions go to SaveBatch in a single call, after the mark caches
                // for the deleted clerks have already been removed.
                storeVerifyClerkConfigBLL.SaveBatch(insertList, deleteConfigIds);

                redisCache.RemoveCache($"ToolWcfService_ActivityInfo_GetVerifyClerkConfigList_{user.CustomerEnCode}");    // 删除缓存
                redisCache.RemoveCache($"ToolWcfService_ActivityService_GetVerifyClerkConfigList_{user.CustomerEnCode}");
                // Unlike the single save, this method also clears the cached clerk list that
                // GetVerifyClerkList builds its result from.
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetResCustomerClerkList_{user.CustomerEnCode}");
                redisCache.RemoveCache($"ToolWcfService_ActivityService_GetVerifyClerkList_{user.CustomerEnCode}");
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception($"{new StackTrace().GetFrame(0).GetMethod().Name}" + $"；Data={data.ToJson()}" + $"；ErrMsg={ex.Message}"));
                res.Msg = "数据异常，请稍后重试！";
            }

            return res;
        }
        #endregion
    }
}
