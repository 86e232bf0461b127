/*
 * Implements the service operations for lottery activities: soft-deleting prizes, listing and
 * editing awards, working out how much win probability is left, and reading activity tasks. Every
 * operation first verifies the caller and stores the result in the instance's client field. It
 * then works out the caller's customer from that field, so each query is scoped to one customer.
 * Reads go through the shared redisCache under customer-specific keys. Writes remove the keys
 * whose data they change, so that readers such as GetActivityAwardsList reload from the BLL
 * classes.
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

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 日期：2023-08-23 13:58
    /// 描述：活动面板
    /// </summary>
    public partial class ActivityService : IActivityService
    {
        #region 删除、撤销 奖品，根据ID

        /// <summary>
        /// 删除、撤销 奖品，根据ID
        /// </summary>
        /// <param name="data">奖品ID(PrizeId)</param>
        /// <returns>消息(Msg)</returns>
        public ResEntity DeleteActivityPrizeModel(ReqActivityPrizeModel data)
        {
            // The response stays failed unless every check passes. Verification runs first, and
            // the other steps all rely on the client it stores.
            var res = new ResEntity();
            //验证userToken是否正确、是否有权限进行该操作
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // The prize id is required, because it drives both the in-use check and the lookup
                // that follows.
                if (data.IsEmpty() || data.ActivityPrizeModel.IsEmpty() || data.ActivityPrizeModel.PrizeId.IsEmpty())
                {
                    res.Msg = "请求对象不能为空！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                var clientEntity = TjCommon.GetUser(client);
                // The same JSON query, prize id plus the caller's customer id, is used both to
                // find awards that use the prize and to load the prize. This keeps both steps
                // inside one customer.
                var queryJson = new
                {
                    PrizeId = data.ActivityPrizeModel.PrizeId,
                    CustomerId = clientEntity.CustomerId
                }.ToJson();

                // Any award that still points at this prize blocks the removal. This stops live
                // activities from referring to a prize that has been switched off.
                if (new StoreActivityAwardsBLL().GetAwardsByPrize(queryJson).IsNotEmptyList())
                {
                    res.Msg = "此奖品已在活动使用，请等活动下线再删除该奖品！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                var bll = new StoreActivityPrizeBLL();

                #region 标记无效
                // Only the first match is changed. An empty result means the prize does not exist
                // for this customer.
                var bllData = bll.GetList(queryJson).FirstOrDefault();
                if (bllData.IsEmpty())
                {
                    res.Msg = "奖品不存在！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // The row is not physically deleted. It is saved again with EnabledMark 0, so it
                // stays in storage but is marked invalid.
                bllData.EnabledMark = 0;//无效

                bll.SaveEntity(bllData.PrizeId, bllData);
                #endregion

                // Drops the customer's cached prize list under the key ending in "_2", so the
                // disabled prize is no longer served from cache.
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetResActivityPrizes_" + clientEntity.CustomerEnCode + "_2");
                res.Code = EnumCode.Success;
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                // Frame 0 of a new StackTrace is this method, so the logged text names the
                // operation and includes the request JSON. The caller only sees the generic
                // message set next.
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请稍后重试！";
            }
            return res;


        }
        #endregion

        #region 转盘抽奖获取活动剩余概率
        /// <summary>
        /// 转盘抽奖获取活动剩余概率
        /// </summary>
        /// <param name="data">活动ID(ActivityId)，奖项ID(AwardId)</param>
        /// <returns>(Data)</returns>
        public ResValueEntity<decimal> GetRemainingProbability(ReqAwardPrizeModel data)
        {
            // Probabilities are whole percentages, and all awards of one activity share a budget
            // of 100.
            var all = 100;
            var res = new ResValueEntity<decimal>();
            //验证userToken是否正确、是否有权限进行该操作
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            // Starts the timer whose elapsed value is written to Costtime on both the failure path
            // and the normal exit.
            var watch = CommonHelper.TimerStart();
            try
            {
                if (data.ActivityId.IsEmpty())
                {
                    res.Msg = "活动ID不能为空，请先创建活动！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                var activityInfo = new ActivityInfo(client);

                // Loads the activity's awards through ActivityInfo. A non-success result is passed
                // through as a failure together with its message.
                var resList = activityInfo.GetResActivityAwardsModels(new ReqRaffleActivityModel
                {
                    ActivityId = data.ActivityId,
                }, null);
                if (resList.Code != EnumCode.Success)
                {
                    res.Msg = resList.Msg;
                    res.Costtime = watch.TimerEnd();
                    res.Code = EnumCode.Fail;
                    return res;
                }
                //没有奖项积分计算100
                if (resList.Data.Count == 0)
                {
                    // With no awards yet, the whole 100 is still available.
                    res.Data = 100;
                }
                else
                {
                    // Subtracts the probabilities of every other award, leaving out the one being
                    // edited, so its current share counts as available. For example, with award A
                    // at 30 and award B at 20, a request for A returns 100 - 20 = 80. A new award
                    // with no AwardId sees 100 - 50 = 50.
                    res.Data = all - resList.Data.Where(t => t.AwardId != data.AwardId).Sum(t => t.Probability);
                }
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message));
                res.Msg = "数据异常，请重新获取！";
            }
            res.Costtime = watch.TimerEnd();
            return res;
        }
        #endregion


        #region 获取活动奖项列表
        /// <summary>
        /// 获取活动奖项列表
        /// </summary>
        /// <param name="data">活动任务ID(ActivityId)</param>
        /// <returns>奖项对象列表(Data)</returns>
        public ResEntity<List<ResActivityAwardsModel>> GetActivityAwardsList(ReqAwardPrizeModel data)
        {
            var res = new ResEntity<List<ResActivityAwardsModel>>();
            //验证userToken是否正确、是否有权限进行该操作
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                data.CustomerId = user.CustomerId;
                // Caching is on by default and switched off below for management-system callers,
                // so that they read live data.
                bool isCache = true;
                // The key is per customer and, once the activity id is appended below, per
                // activity. UpdateActivityAwardsModel removes this same key.
                string cacheKey = "ToolWcfService_ActivityService_GetActivityAwardsList_" + user.CustomerEnCode;

                if (data.ActivityId.IsEmpty())
                {
                    res.Msg = "活动任务ID不能为空，请先创建活动！";
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    return res;
                }
                cacheKey = cacheKey + "_" + data.ActivityId;

                // 缓存处理
                if (Common.StoreCommon.GetCurrAppId(client) == (int)ServiceEnum.App.管理系统)
                {
                    isCache = false;
                }
                if (isCache)
                {
                    // The whole response object is cached, so a hit is returned exactly as it was
                    // stored.
                    var cacheResData = redisCache.GetCache<ResEntity<List<ResActivityAwardsModel>>>(cacheKey);
                    if (cacheResData != null)
                    {
                        return cacheResData;
                    }
                }
                // The request, now holding the caller's CustomerId, is serialised as the query.
                // Results are ordered by CreateDate, oldest first.
                var resList = new StoreActivityAwardsBLL()
                    .GetEntitiesByQuery(data.ToJson())
                    .OrderBy(t => t.CreateDate)
                    .ToList();
                // 写入缓存
                if (resList.IsNotEmptyList())
                {
                    res.Data = resList;
                    res.RecordCount = resList.Count;
                    if (isCache)
                    {
                        // The cache lifetime is the LongDataExpireTime setting, read as minutes.
                        redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                    }
                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请重新获取！";
            }
            return res;
        }
        #endregion

        #region 获取活动奖项对象详情
        /// <summary>
        /// 获取活动奖项对象详情
        /// </summary>
        /// <param name="data">奖项ID(AwardId)</param>
        /// <returns>奖项对象(Data)</returns>
        public ResEntity<ResActivityAwardsModel> GetActivityAwardsModel(ReqAwardPrizeModel data)
        {
            var res = new ResEntity<ResActivityAwardsModel>();
            //验证userToken是否正确、是否有权限进行该操作
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                // The CustomerId is overwritten with the caller's own, so the lookup cannot reach
                // another customer's award.
                data.CustomerId = user.CustomerId;
                if (data.AwardId.IsEmpty())
                {
                    res.Msg = "奖品ID不能为空！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                var bll = new StoreActivityAwardsBLL();
                // The first matching award is returned. When nothing matches, Data is null.
                var resData = bll.GetEntitiesByQuery(data.ToJson()).FirstOrDefault();
                res.Data = resData;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请重新获取！";
            }
            return res;
        }
        #endregion

        #region 添加、修改 活动奖项
        /// <summary>
        /// 添加、修改 活动奖项
        /// </summary>
        /// <param name="data">奖项对象模型(ActivityAwardsModel)</param>
        /// <returns>消息(Msg)</returns>
        public ResEntity UpdateActivityAwardsModel(ReqActivityAwardsModel data)
        {
            var res = new ResEntity();
            //验证userToken是否正确、是否有权限进行该操作
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                if (data.IsEmpty() || data.ActivityAwardsModel.IsEmpty())
                {
                    res.Msg = "请求对象不能为空！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                if (data.ActivityAwardsModel.ActivityId.IsEmpty())
                {
                    res.Msg = "活动ID不能为空，请先创建活动！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // Probability must be present and not negative. The upper bound is checked later
                // against the activity's other awards.
                if (data.ActivityAwardsModel.Probability.IsEmpty())
                {
                    res.Msg = "活动奖项概率值不能为空！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                if (data.ActivityAwardsModel.Probability < 0)
                {
                    res.Msg = "活动奖项概率值不能小于0！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                if (data.ActivityAwardsModel.PrizeLevel.IsEmpty())
                {
                    res.Msg = "中奖层级不能为空！";
                    res.Code = EnumCode.Fail;
                    return res;
                }

                // Every level other than 谢谢参与 needs a prize type, a prize and a non-negative win
                // count. 谢谢参與-level awards get fixed values further down.
                if (data.ActivityAwardsModel.PrizeLevel != (int)ActivityEnum.中奖层级.谢谢参与)
                {
                    if (data.ActivityAwardsModel.PrizeType.IsEmpty())
                    {
                        res.Msg = "奖品类型不能为空！";
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    if (data.ActivityAwardsModel.PrizeId.IsEmpty())
                    {
                        res.Msg = "奖品不能为空！";
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    if (data.ActivityAwardsModel.PrizesNumber < 0)
                    {
                        res.Msg = "中奖数量不能小于0！";
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                }

                var resData = data.ActivityAwardsModel;

                var clientEntity = TjCommon.GetUser(client);
                var activityInfo = new ActivityInfo(client);
                // The activity must exist and must still be offline. Awards of an activity that is
                // already online are frozen.
                var activityModel = activityInfo.GetRaffleActivityModel(new ReqRaffleActivityModel
                {
                    ActivityId = data.ActivityAwardsModel.ActivityId,
                }, client);
                if (activityModel.Code != EnumCode.Success)
                {
                    res.Msg = activityModel.Msg;
                    res.Code = EnumCode.Fail;
                    return res;
                }
                if (activityModel.Data.OnLineMark == (int)ActivityEnum.任务是否上线.上线)
                {
                    res.Msg = "活动已上线，无法修改!";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                var awardsEntity = new ActivityAwardsEntity();
                // The request model is copied onto a fresh entity, and every later default and
                // check works on that entity.
                resData.Mapper(ref awardsEntity);
                if (awardsEntity.CoverPicture.IsNotEmpty())
                {
                    // The image URL has one host string replaced with another before it is stored.
                    awardsEntity.CoverPicture = awardsEntity.CoverPicture?.Replace("storage-bucket.example", "img.example");
                }
                // An activity may hold at most 8 awards.
                int maxAwardCount = 8;
                var resActivityAwardsModel = activityInfo.activityAwardsBLL.GetEntitiesByQuery(new
                {
                    ActivityId = awardsEntity.ActivityId
                }.ToJson());
                if (resActivityAwardsModel.IsNotEmptyList())
                {
                    // The limit only blocks inserts, where AwardId is empty, and it fires when
                    // exactly 8 awards already exist. Edits of existing awards are not affected.
                    if (resActivityAwardsModel.Count() == maxAwardCount && awardsEntity.AwardId.IsEmpty())
                    {
                        res.Msg = "活动奖项数量以达到上限，不可再添加！";
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    // Adds the new value to the other awards' probabilities and leaves out this
                    // award's old value. For example, with others at 40 and 50, a new value of 20
                    // gives 110 and is rejected, while 10 gives exactly 100 and passes.
                    if ((resActivityAwardsModel.Where(t => t.AwardId != awardsEntity.AwardId).Sum(t => t.Probability) + awardsEntity.Probability) > 100)
                    {
                        res.Msg = "活动奖项概率总值不能超出100%！";
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                }
                // An award with no AcceptType is given 2.
                if (awardsEntity.AcceptType.IsEmpty())
                {
                    awardsEntity.AcceptType = 2;
                }

                // A level of 0 overwrites the award with fixed 谢谢参与 values: no prize, the empty
                // prize type, no accept type, a count of 99999 and no picture.
                if (data.ActivityAwardsModel.PrizeLevel == 0)
                {
                    awardsEntity.PrizeCategory = (int)ActivityEnum.奖品分类.谢谢参与;
                    awardsEntity.PrizeId = "";
                    awardsEntity.AwardTitle = "谢谢参与";
                    awardsEntity.PrizeType = (int)ActivityEnum.奖品类别.空奖品;
                    awardsEntity.AcceptType = null;
                    awardsEntity.PrizesNumber = 99999;
                    awardsEntity.CoverPicture = "";
                }
                else if (awardsEntity.PrizeType.IsNotEmpty())
                {
                    // The prize type decides the category. Coupons are virtual and get the
                    // configured default image if they have none. Coupon groups and goods are
                    // physical. Any other type keeps whatever category was mapped from the
                    // request.
                    switch (awardsEntity.PrizeType)
                    {
                        case (int)ActivityEnum.奖品类别.优惠券:
                            awardsEntity.PrizeCategory = (int)ActivityEnum.奖品分类.虚拟;
                            if (awardsEntity.CoverPicture.IsEmpty())
                            {
                                awardsEntity.CoverPicture = Config.GetValue("ActivityAwardDefaultImg");
                            }
                            break;
                        case (int)ActivityEnum.奖品类别.优惠券组:
                        case (int)ActivityEnum.奖品类别.商品:
                            awardsEntity.PrizeCategory = (int)ActivityEnum.奖品分类.实物;
                            break;
                        default:
                            break;
                    }
                }

                // If neither branch gave a category and the request carried none, the save is
                // refused.
                if (awardsEntity.PrizeCategory.IsEmpty())
                {
                    res.Msg = "请选择正确的奖品类别！";
                    res.Code = EnumCode.Fail;
                    return res;
                }

                // A new award with no SortCode goes to the end of the list, at the existing count
                // plus one. For example, 3 existing awards give SortCode 4.
                if (awardsEntity.AwardId.IsEmpty() && !awardsEntity.SortCode.IsNotEmpty())
                {
                    awardsEntity.SortCode = resActivityAwardsModel.Count() + 1;
                }
                // The AwardId is passed as the key. It is empty for new awards and set for edits.
                activityInfo.activityAwardsBLL.SaveEntity(awardsEntity.AwardId, awardsEntity);
                // The cached award data derived from this activity is removed after the save: the
                // ActivityInfo award models, this service's award list, the filtered prize list
                // ending in "_11" and both variants of the full activity model. Later reads
                // therefore reload the saved award.
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetResActivityAwardsModels_" + clientEntity.CustomerEnCode + "_" + awardsEntity.ActivityId);
                redisCache.RemoveCache("ToolWcfService_ActivityService_GetActivityAwardsList_" + clientEntity.CustomerEnCode + "_" + awardsEntity.ActivityId);
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetFilteredPrizes_" + clientEntity.CustomerEnCode + "_11");
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetRaffleActivityFatModel_" + clientEntity.CustomerEnCode + "_1_" + awardsEntity.ActivityId);
                redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetRaffleActivityFatModel_" + clientEntity.CustomerEnCode + "_2_" + awardsEntity.ActivityId);

                res.Code = EnumCode.Success;
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请稍后重试！";
            }
            return res;
        }
        #endregion

        #region 获取活动任务列表
        /// <summary>
        /// 获取活动任务列表
        /// </summary>
        /// <param name="data">活动ID(ActivityId)</param>
        /// <returns>活动任务对象列表(Data)</returns>
        public ResEntity<List<ResActivityTaskModel>> GetActivityTaskList(ReqRaffleActivityModel data)
        {
            var res = new ResEntity<List<ResActivityTaskModel>>();
            //验证userToken是否正确、是否有权限进行该操作
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            // Apart from verification, all the work is done by
            // ActivityInfo.GetResActivityTaskList, and its response is returned unchanged.
            res = new ActivityInfo(client).GetResActivityTaskList(data, null);
            return res;
        }
        #endregion

        #region 获取活动任务对象详情
        /// <summary>
        /// 获取活动任务对象详情
        /// </summary>
        /// <param name="data">任务ID(TaskId)/任务编号(TaskNo)</param>
        /// <returns>活动任务对象(Data)</returns>
        public ResEntity<ResActivityTaskModel> GetActivityTaskModel(ReqRaffleActivityModel data)
        {
            var res = new ResEntity<ResActivityTaskModel>();
            //验证userToken是否正确、是否有权限进行该操作
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                bool isCache = true;
                // A task can be looked up by TaskId or by TaskNo. At least one of them is
                // required.
                if (data.TaskId.IsEmpty() && data.TaskNo.IsEmpty())
                {
                    res.Msg = "活动任务不存在！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                int sysMark = 1;
                // Only a TaskNo means the task is looked up as a system entry: the customer filter
                // is cleared, sysMark is 1 and the result is not cached. A TaskId means a customer
                // lookup with the caller's CustomerId and sysMark 0.
                if (data.TaskId.IsEmpty())
                {
                    data.CustomerId = "";
                    isCache = false;    //系统任务不用缓存
                }
                else
                {
                    data.CustomerId = user.CustomerId;
                    sysMark = 0;

                }
                // The key uses TaskId when it is given and TaskNo otherwise. A TaskNo-only request
                // never reaches the cache, because isCache is already false.
                var code = data.TaskId.IsNotEmpty() ? data.TaskId : data.TaskNo;
                string cacheKey = "ToolWcfService_ActivityService_GetActivityTaskModel_" + user.CustomerEnCode + "_" + code;

                // 缓存处理
                if (isCache)
                {
                    var cacheResData = redisCache.GetCache<ResEntity<ResActivityTaskModel>>(cacheKey);
                    if (cacheResData != null)
                    {
                        return cacheResData;
                    }
                }
                // The customer, the ids and sysMark are sent as one JSON query, and only the first
                // match is used.
                var resData = new StoreActivityTaskBLL()
                    .GetEntitiesByQuery(new
                    {
                        CustomerId = data.CustomerId,
                        TaskId = data.TaskId,
                        TaskNo = data.TaskNo,
                        sysMark = sysMark
                    }.ToJson()).FirstOrDefault();
                // 写入缓存
                if (resData.IsNotEmpty())
                {
                    // A task whose SystemMark equals the 任务类型.系统设置 value is returned with
                    // SystemMark 0 and an empty TaskId. Such a result is never cached.
                    if (resData.SystemMark == (int)ActivityEnum.任务类型.系统设置)
                    {
                        resData.SystemMark = 0;
                        resData.TaskId = "";
                        isCache = false;
                    }
                    res.Data = resData;
                    if (isCache)
                    {
                        // Only a found task is cached, with the same LongDataExpireTime lifetime
                        // as the award list.
                        redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                    }
                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请重新获取！";
            }
            return res;
        }
        #endregion
    }
}
