/*
 * Exposes activity-related service operations: saving a raffle activity with its tasks, and
 * reading, filtering and saving the prizes an activity can award. Each public method first
 * verifies the caller through VerificationHelp and stores the result in the instance field client,
 * returning the verification error at once if it is not Success. Most methods then resolve the
 * logged-in user from client and use that user's CustomerId to scope reads and writes. Write
 * operations validate the request, map request models onto storage entities, save through the BLL
 * classes, and remove the redis cache entries built from the user's CustomerEnCode. Exceptions are
 * caught and returned as an error result that includes the method name and the serialized request.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_StoreActivity;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Text;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 活动相关业务服务类
    /// </summary>
    public partial class ActivityService : IActivityService
    {
        /// <summary>
        /// 保存活动信息（新增/修改）
        /// </summary>
        /// <param name="data">请求参数（包含活动信息、任务列表及权限验证）</param>
        /// <returns>操作结果（成功/失败及提示信息）</returns>
        public ResEntity UpdateRaffleActivityFatModel(ReqRaffleActivityFatModel data)
        {
            // The method validates in a fixed order and returns on the first failure, so only the
            // earliest broken rule is reported; Costtime is set on the final return and only on
            // some early ones.
            var result = new ResEntity();
            //验证客户端权限，无权限则直接返回错误
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // The timer starts only after verification, so rejected callers get no Costtime.
            var Times = CommonHelper.TimerStart();
            try
            {
                //获取当前登录用户信息
                var userinfo = TjCommon.GetUser(client);
                //将请求数据映射到内部实体
                var entity = new ResRaffleActivityEntity();
                // The same BLL instance serves the overlap query below and the final SaveModel
                // call.
                StoreRaffleActivityBLL bll = new StoreRaffleActivityBLL();

                //判空：活动主体对象不能为空
                if (!data.ResRaffleActivityFatModel.IsNotEmpty())
                {
                    result.Msg = "活动内容不能为空！";
                    result.Code = EnumCode.Error;
                    return result;
                }
                //判空：活动信息不能为空
                if (!data.ResRaffleActivityFatModel.RaffleActivityModel.IsNotEmpty())
                {
                    result.Msg = "活动主体对象不能为空！";
                    result.Code = EnumCode.Error;
                    return result;
                }

                //判空：活动开始结束时间
                if (data.ResRaffleActivityFatModel.RaffleActivityModel.StartDate.IsEmpty() || data.ResRaffleActivityFatModel.RaffleActivityModel.EndDate.IsEmpty())
                {
                    result.Msg = "活动时间不能为空！";
                    result.Code = EnumCode.Error;
                    return result;
                }
                //判空：活动兑奖结束时间
                if (data.ResRaffleActivityFatModel.RaffleActivityModel.RedemptionEndDate.IsEmpty())
                {
                    result.Msg = "兑奖结束时间不能为空！";
                    result.Code = EnumCode.Error;
                    return result;
                }

                var raffleActivity = new RaffleActivityEntity();
                // Mapper fills the existing raffleActivity through ref; CustomerId is then forced
                // to the logged-in user's so a client cannot save under another customer.
                CommonMethod.Mapper(data.ResRaffleActivityFatModel.RaffleActivityModel, ref raffleActivity);
                raffleActivity.CustomerId = userinfo.CustomerId;
                // An empty DrawEntry is normalised to an empty string before saving.
                if (raffleActivity.DrawEntry.IsEmpty())
                {
                    raffleActivity.DrawEntry = "";
                }

                //判断活动时间是否合理
                if (raffleActivity.StartDate >= raffleActivity.EndDate)
                {
                    result.Msg = "请输入有效的活动期限!";
                    result.Code = EnumCode.Error;
                    result.Costtime = CommonHelper.TimerEnd(Times);
                    return result;
                }
                //判断活动结束时间是否合理
                if (raffleActivity.EndDate < DateTime.Now)
                {
                    result.Msg = "活动结束时间不能小于当前时间!";
                    result.Code = EnumCode.Error;
                    result.Costtime = CommonHelper.TimerEnd(Times);
                    return result;
                }
                //判断活动兑奖结束时间是否合理
                if (raffleActivity.RedemptionEndDate < raffleActivity.EndDate)
                {
                    // The redemption window may end exactly when the activity ends, but not
                    // before.
                    result.Msg = "兑奖结束时间不能小于活动活动时间！";
                    result.Code = EnumCode.Error;
                    result.Costtime = CommonHelper.TimerEnd(Times);
                    return result;
                }
                //判断活动主题是否为空
                if (raffleActivity.Title.IsEmpty())
                {
                    result.Msg = "活动主题不能为空！";
                    result.Costtime = CommonHelper.TimerEnd(Times);
                    result.Code = EnumCode.Error;
                    return result;
                }
                //判断活动主题是否超出最大限制
                if (raffleActivity.Title.IsNotEmpty())
                {
                    // The limit counts bytes from Encoding.Default, not characters, so the result
                    // depends on the process's default encoding; for example, 30 ASCII letters
                    // give 30 bytes and pass, while 31 are rejected.
                    if (Encoding.Default.GetBytes(raffleActivity.Title).Length > 30)
                    {
                        result.Msg = "活动主题不能超过15个汉字或30个字符！";
                        result.Costtime = CommonHelper.TimerEnd(Times);
                        result.Code = EnumCode.Error;
                        return result;
                    }
                }

                //判断活动时间与已上线活动是否冲突
                if (!raffleActivity.OnLineMark.IsEmpty())
                {
                    if (raffleActivity.OnLineMark == 1)
                    {
                        // Loads this customer's enabled online activities, skips the one being
                        // edited so it cannot conflict with itself, and keeps any whose interval
                        // touches the new one. The three tests cover an existing activity that
                        // contains the new start, one that contains the new end, and one lying
                        // wholly inside the new range. For example, an existing 5–10 against a new
                        // 1–15 fails the first two tests but matches the third, so the save is
                        // rejected.
                        if (bll.GetList(new { CustomerId = userinfo.CustomerId, OnLineMark = 1, EnabledMark = 1 }.ToJson())
                            .ToList().Where(t => t.ActivityId != raffleActivity.ActivityId)
                            .Where(t => (t.StartDate <= raffleActivity.StartDate && t.EndDate >= raffleActivity.StartDate)
                            || (t.StartDate <= raffleActivity.EndDate && t.EndDate >= raffleActivity.EndDate)
                            || (t.StartDate >= raffleActivity.StartDate && t.EndDate <= raffleActivity.EndDate))
                            .ToList().IsNotEmptyList())
                        {
                            result.Msg = "活动时间与原有活动重叠，请重新选择！";
                            result.Code = EnumCode.Error;
                            return result;
                        }
                    }
                }

                //判断当前活动是否为新增，为新增进行初始化
                if (raffleActivity.ActivityId.IsEmpty())
                {
                    raffleActivity.Create();
                }
                entity.RaffleActivityEntity = raffleActivity;

                // These four keys are removed before the save, using the ActivityId sent in the
                // request and both suffix variants each cached reader uses.
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetRaffleActivityFatModel_" + userinfo.CustomerEnCode + "_1_" + data.ResRaffleActivityFatModel.RaffleActivityModel.ActivityId);
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetRaffleActivityFatModel_" + userinfo.CustomerEnCode + "_2_" + data.ResRaffleActivityFatModel.RaffleActivityModel.ActivityId);
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetRaffleActivityModel_" + userinfo.CustomerEnCode + "_" + data.ResRaffleActivityFatModel.RaffleActivityModel.ActivityId + "_0");
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetRaffleActivityModel_" + userinfo.CustomerEnCode + "_" + data.ResRaffleActivityFatModel.RaffleActivityModel.ActivityId + "_1");

                //新建奖品样式
                var styleId = entity.RaffleActivityEntity.StyleMainId;
                // An activity with no style falls back to style "1", which also selects the
                // eight-award rule further down.
                if (styleId.IsEmpty())
                {
                    styleId = "1";
                    entity.RaffleActivityEntity.StyleMainId = styleId;
                }

                //判断当前活动是否上线，活动上线进行进一步校验
                if (entity.RaffleActivityEntity.OnLineMark == 1)
                {
                    //获取当前活动的奖项配置
                    var cc = new ActivityInfo(client);
                    IEnumerable<ResActivityAwardsModel> activityAwards = cc.activityAwardsBLL
                        .GetEntitiesByQuery(new { ActivityId = entity.RaffleActivityEntity.ActivityId }.ToJson());
                    if (activityAwards.IsNotEmptyList())
                    {
                        //计算奖项总概率值
                        decimal Sum = activityAwards.Sum(t => t.Probability);
                        //校验当前活动是否包含谢谢参与奖项
                        if (activityAwards.Where(t => t.PrizeLevel == 0 && t.PrizeCategory == 3).FirstOrDefault().IsEmpty())
                        {
                            result.Msg = "活动奖项必须包含[谢谢参与]奖项！";
                            result.Code = EnumCode.Error;
                            return result;
                        }

                        //校验当前活动奖项数量是否正确（根据奖项样式选择）
                        if (styleId == "1")
                        {
                            //1.1、一个二等、6个三等、1个谢谢参与
                            if (activityAwards.Count() != 8)
                            {
                                result.Msg = "当前活动奖项数量应为8条！";
                                result.Code = EnumCode.Error;
                                return result;
                            }
                        }

                        // Probabilities must total exactly 100; for example, seven awards at 10
                        // plus a thank-you at 30 sum to 100 and pass, while 99.5 is rejected.
                        if (Sum != 100)
                        {
                            result.Msg = "活动奖项总概率值应为100%！";
                            result.Code = EnumCode.Error;
                            return result;
                        }
                    }
                    else
                    {
                        result.Msg = "当前活动奖项不能为空！";
                        result.Code = EnumCode.Error;
                        return result;
                    }
                }

                if (data.ResRaffleActivityFatModel.ActivityTaskModels.IsNotEmptyList())
                {
                    // actTask1 is reused as Mapper's ref target, so a fresh instance is created
                    // after each Add; without that, every list entry would be the same object
                    // holding the last task's values.
                    var actTask = new List<ActivityTaskEntity>();
                    var actTask1 = new ActivityTaskEntity();
                    foreach (var item in data.ResRaffleActivityFatModel.ActivityTaskModels)
                    {
                        CommonMethod.Mapper(item, ref actTask1);
                        // A task with no TaskId, or a system task with no ActivityId yet, is saved
                        // as a new task: its id is cleared, its creation time set, it becomes a
                        // non-system task, and it is linked to this activity.
                        if (item.TaskId.IsEmpty() || (item.ActivityId.IsEmpty() && actTask1.SystemMark == 1))
                        {
                            actTask1.TaskId = "";
                            actTask1.CreateDate = DateTime.Now;
                            actTask1.SystemMark = 0;
                            actTask1.ActivityId = entity.RaffleActivityEntity.ActivityId;
                        }

                        // The upper bound is checked on the request item, before the empty check,
                        // so an oversized count is rejected even for disabled tasks.
                        if (item.TotalMaxCount > 99999999)
                        {
                            result.Msg = "活动可抽奖次数不能大于99,999,999！";
                            result.Code = EnumCode.Error;
                            return result;
                        }
                        // An empty count is allowed only on tasks that are not enabled.
                        if (item.TotalMaxCount.IsEmpty() && item.EnabledMark == 1)
                        {
                            result.Msg = "活动可抽奖次数不能为空！";
                            result.Code = EnumCode.Error;
                            return result;
                        }
                        // DateCategory defaults to 0 when the mapped value is empty.
                        if (!actTask1.DateCategory.IsNotEmpty())
                        {
                            actTask1.DateCategory = 0;
                        }
                        // MaxCount is always copied from TotalMaxCount, so the client's own
                        // MaxCount is not kept.
                        actTask1.MaxCount = actTask1.TotalMaxCount;
                        actTask.Add(actTask1);
                        actTask1 = new ActivityTaskEntity();
                    }

                    //保存之前检验：活动上线的话，至少要有一个任务开放
                    if (entity.RaffleActivityEntity.OnLineMark == 1)
                    {
                        // This test uses the request's task models rather than the mapped list; an
                        // online activity needs at least one enabled task. It runs after the whole
                        // loop, so per-task errors are reported first.
                        if (!data.ResRaffleActivityFatModel.ActivityTaskModels.Where(t => t.EnabledMark == 1).ToList().IsNotEmptyList())
                        {
                            result.Msg = "活动任务至少开放一个！";
                            result.Code = EnumCode.Error;
                            return result;
                        }
                    }
                    entity.ActivityTasks = actTask;

                    // Task list caches for both suffix variants are removed, followed by each
                    // task's cached model under both its TaskId and its TaskNo.
                    redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetResActivityTaskList_" + userinfo.CustomerEnCode + "_" + data.ResRaffleActivityFatModel.RaffleActivityModel.ActivityId + "_1");
                    redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetResActivityTaskList_" + userinfo.CustomerEnCode + "_" + data.ResRaffleActivityFatModel.RaffleActivityModel.ActivityId + "_2");
                    foreach (var task in actTask)
                    {
                        redisCache.RemoveCache("ToolWcfService_ActivityService_GetActivityTaskModel_" + userinfo.CustomerEnCode + "_" + task.TaskId);
                        redisCache.RemoveCache("ToolWcfService_ActivityService_GetActivityTaskModel_" + userinfo.CustomerEnCode + "_" + task.TaskNo);
                    }
                }

                //保存活动信息
                bll.SaveModel(data.ResRaffleActivityFatModel.RaffleActivityModel.ActivityId, entity);
                result.Msg = "保存成功";
            }
            catch (Exception ex)
            {
                // GetFrame(0) is the current method, so the logged message starts with this
                // method's name followed by the JSON of the request.
                result.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" +
                    data.ToJson() + "；ErrMsg=" + ex.Message));
                // The caller sees this generic message, which replaces whatever Msg the Error call
                // set.
                result.Msg = "数据异常，请稍后重试！";
            }
            result.Costtime = CommonHelper.TimerEnd(Times);
            return result;
        }
        /// <summary>
        /// 获取奖品池列表
        /// </summary>
        /// <param name="data">请求参数（活动ID、客户ID）</param>
        /// <returns>奖品池列表</returns>
        public ResEntity<List<ResActivityPrizeModel>> GetActivityPrizeList(ReqRaffleActivityModel data)
        {
            var result = new ResEntity<List<ResActivityPrizeModel>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // Prize list loading, including any caching and user scoping, is delegated entirely to
            // ActivityInfo.
            ActivityInfo activityInfo = new ActivityInfo(client);
            result = activityInfo.GetResActivityPrizes(data);
            return result;
        }

        /// <summary>
        /// 获取奖品详情
        /// </summary>
        /// <param name="data">包含奖品ID的查询条件</param>
        /// <returns>奖品详情实体</returns>
        public ResEntity<ResActivityPrizeModel> GetActivityPrizeModel(ReqAwardPrizeModel data)
        {
            var result = new ResEntity<ResActivityPrizeModel>();
            //验证客户端权限
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            try
            {
                //获取用户信息并设置客户ID
                var user = TjCommon.GetUser(client);
                // CustomerId is overwritten with the logged-in user's, so the query below can only
                // find this customer's prizes.
                data.CustomerId = user.CustomerId;

                //判空：奖品ID
                if (data.PrizeId.IsEmpty())
                {
                    result.Msg = "奖品ID不能为空！";
                    result.Code = EnumCode.Error;
                    return result;
                }

                var storeActivityBLL = new StoreActivityPrizeBLL();
                // The whole request is serialized as the query, so every filled field of data acts
                // as a filter.
                var activityModels = storeActivityBLL.GetEntitiesByQuery(data.ToJson()).ToList();
                // With no match, Data stays unset and the result is still returned without an
                // error code.
                if (activityModels.IsNotEmptyList())
                {
                    result.Data = activityModels.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                result.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" +
                    data.ToJson() + "；ErrMsg=" + ex.Message));
                result.Msg = "数据异常，请重新获取！";
            }
            return result;
        }
        /// <summary>
        /// 获取经过奖品配置筛选的奖品
        /// </summary>
        /// <param name="data">请求参数（prizeId:奖品ID customerId:客户ID）</param>
        /// <returns>筛选后的奖品配置信息</returns>
        public ResEntity<List<ResActivityPrizeModel>> GetFilteredPrizes(ReqAwardPrizeModel data)
        {
            var result = new ResEntity<List<ResActivityPrizeModel>>();
            //验证客户端权限
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // Filtering is delegated to ActivityInfo, which receives the verified client for its
            // own user lookup.
            ActivityInfo activityInfo = new ActivityInfo(client);
            result = activityInfo.GetFilteredPrizes(data);
            return result;
        }


        /// <summary>
        /// 批量更新活动奖品信息
        /// </summary>
        /// <param name="data">请求参数（包含奖品信息）</param>
        /// <returns>操作结果（成功/失败及提示信息）</returns>
        public ResEntity UpdateActivityPrizeList(ReqActivityPrizeList data)
        {
            var result = new ResEntity();
            //验证客户端权限
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }

            try
            {
                // 检查奖品列表是否为空
                if (data.IsEmpty() || !data.ActivityPrizeModels.IsNotEmptyList())
                {
                    result.Msg = "奖品配置不能为空！";
                    result.Code = EnumCode.Error;
                    return result;
                }

                // 获取当前用户信息（用于设置客户ID）
                var user = TjCommon.GetUser(client);

                // 将ResActivityPrizeModel列表转换为ActivityPrizeEntity列表
                var activityPrizeEntities = new List<ActivityPrizeEntity>();
                // As in the task loop, a new entity is created after each Add so the list does not
                // hold one object many times.
                var entity = new ActivityPrizeEntity();
                foreach (var model in data.ActivityPrizeModels)
                {
                    CommonMethod.Mapper(model, ref entity);
                    // Each prize is stamped with the caller's CustomerId whatever the request
                    // carried.
                    entity.CustomerId = user.CustomerId;
                    activityPrizeEntities.Add(entity);
                    entity = new ActivityPrizeEntity();
                }

                // 调用BLL层批量保存奖品信息
                var bll = new StoreActivityPrizeBLL();
                // All mapped prizes are passed to SaveModels in one call.
                bll.SaveModels(activityPrizeEntities);

                // 清除相关缓存
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetResActivityPrizes_" + user.CustomerEnCode + "_2");

                result.Code = EnumCode.Success;
                result.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                result.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" +
                    data.ToJson() + "；ErrMsg=" + ex.Message));
                result.Msg = "数据异常，请稍后重试！";
            }
            return result;
        }
        /// <summary>
        /// Saves one prize. An empty PrizeId creates a new prize with a generated PrizeNo, while an
        /// existing prize can be changed only if no online activity award refers to it. Missing
        /// cover pictures and enablement flags are given defaults before the entity is saved.
        /// </summary>
        public ResEntity UpdateActivityPrizeModel(ReqActivityPrizeModel data)
        {
            var result = new ResEntity();
            //验证客户端权限
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            try
            {
                //判空：请求对象为空
                if (data.IsEmpty() || data.ActivityPrizeModel.IsEmpty())
                {
                    result.Msg = "请求对象不能为空！";
                    result.Code = EnumCode.Error;
                    return result;
                }
                // PrizeType is required because it decides the default cover picture below.
                if (data.ActivityPrizeModel.PrizeType.IsEmpty())
                {
                    result.Msg = "奖品类型不能为空！";
                    result.Code = EnumCode.Error;
                    return result;
                }

                var model = data.ActivityPrizeModel;
                var user = TjCommon.GetUser(client);
                var ac = new ActivityInfo(client);
                var entity = new ActivityPrizeEntity();
                CommonMethod.Mapper(model, ref entity);
                // New prizes get the caller's CustomerId and a generated PrizeNo; for existing
                // prizes the mapped CustomerId is kept as sent.
                if (entity.PrizeId.IsEmpty())
                {
                    entity.CustomerId = user.CustomerId;
                    entity.PrizeNo = Str.GenUniqueNo0Text();
                }
                //奖品已被上线活动引用时，不允许修改
                else if (ac.activityAwardsBLL.GetPageList(new Pagination() { rows = 10,page=1}, new { PrizeId = entity.PrizeId, OnLineMark = 1 }.ToJson()).IsNotEmptyList())
                {
                    result.Msg = "此奖品已在活动中使用，请新增奖品再将活动下线并修改引用！";
                    result.Code = EnumCode.Error;
                    return result;
                }
                //如果奖品类型为11且封面图为空，则使用配置的默认图片
                if (data.ActivityPrizeModel.PrizeType == 11 && entity.CoverPicture.IsEmpty())
                {
                    entity.CoverPicture = Config.GetValue("ActivityAwardDefaultImg");
                }
                // A prize saved without EnabledMark is enabled by default.
                if (entity.EnabledMark.IsEmpty())
                {
                    entity.EnabledMark = 1;
                }
                StoreActivityPrizeIBLL bll = new StoreActivityPrizeBLL();
                // SaveEntity receives the PrizeId, which is still empty for a new prize, to choose
                // between insert and update.
                bll.SaveEntity(entity.PrizeId, entity);

                // 清除相关缓存
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetResActivityPrizes_" + user.CustomerEnCode + "_2");

                result.Code = EnumCode.Success;
                result.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                result.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" +
                    data.ToJson() + "；ErrMsg=" + ex.Message));
                result.Msg = "数据异常，请稍后重试！";
            }
            return result;
        }

    }
}
