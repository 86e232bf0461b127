/*
 * Serves the raffle-activity operations: the raffle's draw-entry image, a consumer's task list,
 * their winning records, their remaining draws, performing a draw, and the clerk-verification
 * check. Every operation first verifies the caller into the class's client field and returns that
 * failure as-is. Operations that need a visitor resolve one from the caller's AppId: 21 uses the
 * logged-in user's id, and 31 requires the WeChat UniqueId. Data work is delegated to
 * ActivityInfo, ZJCommonInfo and the BLL classes. GetDrawsNum and ParticipateActivity count draws
 * the same way: task AwardCount summed plus one, minus the stored award logs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_StoreActivity;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ActivityService : IActivityService
    {
        /// <summary>
        /// Static, so one monitor serializes the recheck-and-save step of ParticipateActivity
        /// across all concurrent calls in this process; it gives no coordination between separate
        /// processes.
        /// </summary>
        private static readonly object participateLock = new object();

        /// <summary>
        /// 活动获取抽奖入口图片
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<string> GetCurrRaffleActivityDrawEntry(ReqRaffleActivityModel data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>();
            // The verification result is kept in the class-level client field, which ActivityInfo
            // and TjCommon.GetUser below read; a nonzero Code ends the call before the timer
            // starts, so such replies carry no Costtime.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                res.Error(client);
                return res;
            }
            var Timer = Learun.Util.CommonHelper.TimerStart();
            try
            {
                // Only AppId 31 callers are served; their WeChat UniqueId doubles as VisitId, and
                // any other AppId is told to fetch again from the mini program.
                if (client.AppId == "31")
                {
                    if (data.UniqueId.IsEmpty())
                    {
                        res.Msg = "请先完成微信授权！";
                        res.Code = EnumCode.ONE;
                        return res;
                    }
                    data.VisitId = data.UniqueId;
                }
                else
                {
                    res.Msg = "请在小程序上重新获取！";
                    res.Code = EnumCode.ONE;
                    return res;
                }

                var raffleModel = new ActivityInfo(client).GetRaffleActivityFatModel(data);
                // A missing or empty raffle is not reported as an error: Code stays ZERO with the
                // lookup's message and Data stays null, so the caller simply gets no entry image.
                if (raffleModel.Code != EnumCode.ZERO || raffleModel.Data.IsEmpty())
                {
                    res.Msg = raffleModel.Msg;
                    res.Code = EnumCode.ZERO;
                    res.Costtime = CommonHelper.TimerEnd(Timer);
                    return res;
                }
                // The null-conditional chain leaves Data null if the raffle model or its inner
                // RaffleActivityModel is missing.
                res.Data = raffleModel?.Data?.RaffleActivityModel?.DrawEntry;

            }
            catch (Exception ex)
            {
                // Logs the current method's name, the serialized request and the exception message
                // through res.Error, then replaces the user-facing message with a generic retry
                // text; the other catch blocks below follow the same pattern.
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message));
                res.Msg = "数据异常，请稍后重试！";
            }
            res.Costtime = CommonHelper.TimerEnd(Timer);
            return res;
        }

        /// <summary>
        /// 获取消费者任务列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResActivityTaskModel>> GetConsumserActivityTaskList(ReqRaffleActivityModel data)
        {
            ResEntity<List<ResActivityTaskModel>> res = new ResEntity<List<ResActivityTaskModel>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                res.Error(client);
                return res;
            }
            var Timer = Learun.Util.CommonHelper.TimerStart();
            ActivityInfo info = new ActivityInfo(client);
            // The whole response comes from ActivityInfo, so its Code, Msg and Data pass through
            // unchanged and only Costtime is added here.
            res = info.GetResConsumserActivityTaskList(data);
            res.Costtime = CommonHelper.TimerEnd(Timer);
            return res;
        }

        /// <summary>
        /// 获取中奖列表
        /// </summary>
        /// <param name="data">活动ID</param>
        /// <returns></returns>
        public ResEntity<List<ResConsumerMainModel>> GetActivityConsumerList(ReqRaffleActivityModel data)
        {
            ResEntity<List<ResConsumerMainModel>> res = new ResEntity<List<ResConsumerMainModel>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                res.Error(client);
                return res;
            }
            var Timer = Learun.Util.CommonHelper.TimerStart();
            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先获取微信授权!";
                    res.Code = EnumCode.ONE;
                    return res;
                }

                // The key depends only on the customer code, so a hit returns whatever response is
                // stored under it, before the consumer lookup and without a fresh Costtime.
                var Rediskey = "ToolWcfService_ActivityService_GetRaffleActivityModelList_" + user.CustomerEnCode;
                if (1 != 0)
                {
                    var cache = redisCache.GetCache<ResEntity<List<ResConsumerMainModel>>>(Rediskey);
                    if (cache != null)
                    {
                        return cache;
                    }
                }

                // Maps the WeChat UniqueId to the consumer's main record; its ConsumerMainId
                // scopes the paged query below, and a failed lookup is returned with Code ONE.
                ResEntity<ResConsumerMainModel> mainRes = new ZJCommonInfo(client).GetResConsumerMainModel(new ReqConsumerModel() { UniqueId = data.UniqueId });
                if (mainRes.Code != EnumCode.ZERO)
                {
                    res.Msg = mainRes.Msg;
                    res.Code = EnumCode.ONE;
                    return res;
                }

                ResConsumerMainModel mainModel = mainRes.Data;
                ClientConsumerMainBLL bll = new ClientConsumerMainBLL();
                var page = ConvertObject.ComparePage(data.Pagination);
                // The filter is passed as JSON with StoreRule 1 plus the customer and
                // consumer-main ids.
                var list = bll.GetConsumerPageList(new { StoreRule = 1, CustomerId = user.CustomerId, ConsumerMainId = mainModel.ConsumerMainId }.ToJson(), page).ToList();
                res.Data = list;
                // With pagination, RecordCount takes the page object's records value rather than
                // the length of this page's list; without it the list length is used.
                res.RecordCount = page != null ? page.records : list.Count;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请稍后重试！";
            }
            res.Costtime = CommonHelper.TimerEnd(Timer);
            return res;
        }

        /// <summary>
        /// 可用抽奖次数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<int> GetDrawsNum(ReqRaffleActivityModel data)
        {
            ResValueEntity<int> res = new ResValueEntity<int>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                res.Error(client);
                return res;
            }
            var Timer = Learun.Util.CommonHelper.TimerStart();

            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                // AppId 21 identifies the visitor by the logged-in user's id; AppId 31 uses the
                // WeChat UniqueId and refuses the call when it is empty.
                if (client.AppId == "21")
                {
                    data.VisitId = user.UserId;
                }
                if (client.AppId == "31")
                {
                    if (data.UniqueId.IsEmpty())
                    {
                        res.Msg = "请先完成微信授权!";
                        res.Code = EnumCode.ONE;
                        return res;
                    }
                    data.VisitId = data.UniqueId;
                }
                ActivityInfo info = new ActivityInfo(client);
                var raffleModel = info.GetResConsumserActivityTaskList(data);
                if (raffleModel.Code != EnumCode.ZERO)
                {
                    res.Msg = raffleModel.Msg;
                    res.Costtime = CommonHelper.TimerEnd(Timer);
                    res.Code = EnumCode.ONE;
                    return res;
                }
                // Every consumer gets one draw beyond those earned from tasks: tasks with
                // AwardCount 2 and 1 give 2 + 1 + 1 = 4 draws.
                var TotalDrawsNum = raffleModel.Data.Sum(t => t.AwardCount) + 1;//总抽奖次数
                // The account is looked up by both UniqueId and the VisitId resolved above; its
                // AccountId scopes the count of used draws.
                var accountRes = info.GetResActiveAccountModel(new ReqRaffleActivityModel() { UniqueId = data.UniqueId, VisitId = data.VisitId });
                if (accountRes.Code != EnumCode.ZERO)
                {
                    res.Msg = accountRes.Msg;
                    res.Code = EnumCode.ONE;
                    return res;
                }
                ResActiveAccountModel account = accountRes.Data;
                StoreAwardLogBLL logBLL = new StoreAwardLogBLL();
                // Used draws are counted from award logs for this customer, account and activity;
                // ParticipateActivity saves one such log per draw, so both methods measure usage
                // the same way.
                int UserUseNum = logBLL.GetStoreAwardLogNum(new { CustomerId = user.CustomerId, AccountId = account.AccountId, ActivityId = data.ActivityId }.ToJson()); ;//已抽奖次数
                var DrawNum = TotalDrawsNum - UserUseNum;
                // Clamped at zero: with 4 allowed and 5 logged, 4 - 5 = -1 is reported as 0.
                if (DrawNum < 0)
                {
                    res.Data = 0;
                }
                else
                {
                    res.Data = DrawNum;
                }

                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message));
                res.Msg = "数据异常，请重新获取！";
            }
            res.Costtime = CommonHelper.TimerEnd(Timer);
            return res;
        }

        /// <summary>
        /// 消费者参与奖池抽奖
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<string> ParticipateActivity(ReqRaffleActivityModel data)
        {
            ResEntity<string> res = new ResEntity<string>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                res.Error(client);
                return res;
            }
            var Timer = Learun.Util.CommonHelper.TimerStart();

            try
            {
                //消费者
                ClientEntity user = TjCommon.GetUser(client);
                if (client.AppId == "21")
                {
                    data.VisitId = user.UserId;
                }
                if (client.AppId == "31")
                {
                    if (data.UniqueId.IsEmpty())
                    {
                        res.Msg = "请先完成微信授权!";
                        res.Code = EnumCode.ONE;
                        return res;
                    }
                    data.VisitId = data.UniqueId;
                }
                ActivityInfo info = new ActivityInfo(client);
                //检查活动
                var raffleModelRes = info.GetRaffleActivityModel(data);
                // An empty message from the raffle lookup is replaced with a default "not yet
                // online" text so the user always sees a reason.
                if (raffleModelRes.Code != EnumCode.ZERO || raffleModelRes.Data.IsEmpty())
                {
                    res.Msg = raffleModelRes.Msg;
                    res.Msg = res.Msg.IsEmpty() ? "活动暂未上线！" : res.Msg;
                    res.Code = EnumCode.ONE;
                    return res;
                }
                ResRaffleActivityModel raffleModel = raffleModelRes.Data;
                // Rejects raffles that are disabled, not online, or whose end date is earlier than
                // the server's current local time.
                if (raffleModel.EnabledMark != 1 || raffleModel.OnLineMark != 1 || raffleModel.EndDate.ToDate() < DateTime.Now)
                {
                    res.Msg = "活动已失效!";
                    res.Code = EnumCode.ONE;
                    return res;
                }
                //检查是否有抽奖次数
                var RaffleTaskRes = info.GetResConsumserActivityTaskList(data);
                if (RaffleTaskRes.Code != EnumCode.ZERO)
                {
                    res.Msg = RaffleTaskRes.Msg;
                    res.Code = EnumCode.ONE;
                    return res;
                }
                // Same allowance formula as GetDrawsNum, so the count shown to the user and the
                // one enforced here agree.
                var TotalDrawsNum = RaffleTaskRes.Data.Sum(t => t.AwardCount) + 1;//总抽奖次数
                if (TotalDrawsNum == 0)
                {
                    res.Msg = "需要先完成任务获取抽奖次数噢！";
                    res.Code = EnumCode.ONE;
                    return res;
                }
                var accountRes = info.GetResActiveAccountModel(new ReqRaffleActivityModel() { UniqueId = data.UniqueId, VisitId = data.VisitId });
                if (accountRes.Code != EnumCode.ZERO)
                {
                    res.Msg = accountRes.Msg;
                    res.Code = EnumCode.ONE;
                    return res;
                }
                ResActiveAccountModel account = accountRes.Data;
                StoreAwardLogBLL storeAwardLog = new StoreAwardLogBLL();
                //检查抽奖次数
                int UseNum = storeAwardLog.GetStoreAwardLogNum(new { CustomerId = user.CustomerId, AccountId = account.AccountId, ActivityId = data.ActivityId }.ToJson()); ;//已抽奖次数
                var DrawNum = TotalDrawsNum - UseNum;
                // With 4 allowed and 4 used, DrawNum is 0 and the draw is refused; this first
                // check runs outside the lock and is repeated inside it before saving.
                if (DrawNum <= 0)
                {
                    res.Msg = "您的抽奖次数已用完，快去做任务吧！";
                    res.Code = EnumCode.ONE;
                    return res;
                }

                //检查奖池数据

                var res111 = info.GetResActivityAwardsModels(data);
                // The prize pool must load and be non-empty before a draw can be made.
                if (res111.Code != EnumCode.ZERO)
                {
                    res.Msg = res111.Msg;
                    res.Code = EnumCode.ONE;
                    return res;
                }
                var AwardsModels = res111.Data;
                if (!AwardsModels.IsNotEmptyList())
                {
                    res.Msg = "活动异常，请联系管理员";
                    res.Code = EnumCode.ONE;
                    return res;
                }

                // The prize is chosen from the pool outside the lock using the raffle settings,
                // and the helper is disposed as soon as the chosen award is in hand.
                DataRaffleActivity raffle = new DataRaffleActivity(AwardsModels, raffleModel);
                var AwardsModel = raffle.GetAward(raffleModel);
                raffle.Dispose();//手动释放

                var AwardId = AwardsModel.AwardId;

                // The recheck, stock check and save happen together under the lock, so two
                // concurrent draws by the same consumer cannot both pass the earlier count check
                // and exceed the allowance.
                lock (participateLock)
                {
                    //锁内再次检查抽奖次数
                    if (TotalDrawsNum - storeAwardLog.GetStoreAwardLogNum(new { CustomerId = user.CustomerId, AccountId = account.AccountId, ActivityId = data.ActivityId }.ToJson()) <= 0)
                    {
                        res.Msg = "您的抽奖次数已用完，快去做任务吧！";
                        res.Code = EnumCode.ONE;
                        return res;
                    }
                    //实时判断是否有奖品总数量限制
                    var UpdateDrawsNumRes = info.GetAwardsDrawNums(new ReqAwardPrizeModel() { ActivityId = data.ActivityId }, client);
                    // Fetches live per-award drawn counts for the activity, so the stock limit is
                    // judged on current data rather than on the pool loaded before the lock.
                    if (UpdateDrawsNumRes.Code != EnumCode.ZERO)
                    {
                        res.Msg = UpdateDrawsNumRes.Msg;
                        res.Code = EnumCode.ONE;
                        return res;
                    }
                    //实时奖品抽出数量
                    var NowAwardsModels = UpdateDrawsNumRes.Data;
                    if (NowAwardsModels.IsNotEmptyList())
                    {
                        var NowAwardsModel = NowAwardsModels.FirstOrDefault(t => t.AwardId == AwardId);

                        // If the drawn award has already been given out PrizesNumber times it is
                        // downgraded; with PrizesNumber 10 and AwardCount 10 the consumer falls
                        // back to the no-prize entry.
                        if (NowAwardsModel.AwardCount >= NowAwardsModel.PrizesNumber)//判断是否达到总数
                        {
                            // The fallback is taken from the pool loaded earlier, picking its
                            // PrizeLevel 0 entry.
                            AwardsModel = AwardsModels.FirstOrDefault(t => t.PrizeLevel == 0);
                        }
                    }
                    //保存抽奖记录
                    AwardLogEntity awardlog = new AwardLogEntity()
                    {
                        AwardId = AwardsModel.AwardId,
                        ActivityId = AwardsModel.ActivityId,
                        AccountId = account.AccountId,
                        Remarks = AwardsModel.ReturnValueB
                    };
                    RedemptionLogEntity redemptionLog = null;
                    // PrizeCategory 3 awards get only the award log; all other awards also get a
                    // redemption record with a generated unique number, quantity 1 and ProcessMark
                    // 0.
                    if (AwardsModel.PrizeCategory != 3)//虚拟不生成兑换记录
                    {
                        redemptionLog = new RedemptionLogEntity()
                        {
                            RedemptionNo = Str.GenUniqueText(),
                            Title = raffleModel.Title,
                            RedemptionEndDate = raffleModel.RedemptionEndDate,
                            AwardTitle = AwardsModel.AwardTitle,
                            CustomerId = user.CustomerId,
                            ActivityId = AwardsModel.ActivityId,
                            AccountId = account.AccountId,
                            AwardId = AwardsModel.AwardId,
                            PrizeId = AwardsModel.PrizeId,
                            PrizeType = AwardsModel.PrizeType,
                            CoverPicture = AwardsModel.CoverPicture,
                            Quantity = 1,
                            ProcessMark = 0
                        };
                    }
                    // Both records go through a single SaveModel call; the award log written here
                    // is what the next count of used draws includes.
                    storeAwardLog.SaveModel(awardlog, redemptionLog);
                    //任务清理缓存
                    redisCache.RemoveCache("ToolWcfService_ActivityInfo_GetResConsumserActivityTaskList_" + user.CustomerEnCode + "_" + data.UniqueId + "_" + data.ActivityId);//任务redis
                    // Drops the cached task list and both redemption-log list variants (suffixes 0
                    // and 1) for this consumer so later reads reflect the new draw.
                    redisCache.RemoveCache("ToolWcfService_ActivityService_GetConsumerRedemptionLogList_" + user.CustomerEnCode + "_" + data.UniqueId + "_0");
                    redisCache.RemoveCache("ToolWcfService_ActivityService_GetConsumerRedemptionLogList_" + user.CustomerEnCode + "_" + data.UniqueId + "_1");


                }
                // The consolation text is the default and is kept for PrizeCategory 3 awards and
                // for PrizeLevel 0.
                string word = "你和奖品就差那么一点点\n再接再励";
                res.Msg = "好遗憾 ~";
                if (AwardsModel.IsNotEmpty() && AwardsModel.PrizeCategory != 3)
                {

                    // Levels 1 to 8 map to their first-through-eighth prize names; any other level
                    // keeps the consolation text.
                    switch (AwardsModel.PrizeLevel)
                    {
                        case 1: word = "一等奖"; break;
                        case 2: word = "二等奖"; break;
                        case 3: word = "三等奖"; break;
                        case 4: word = "四等奖"; break;
                        case 5: word = "五等奖"; break;
                        case 6: word = "六等奖"; break;
                        case 7: word = "七等奖"; break;
                        case 8: word = "八等奖"; break;
                        default: word = "你和奖品就差那么一点点\n再接再励"; break;
                    }
                    // A positive level produces a congratulation naming the prize level and award
                    // title; level 0, which includes the downgrade case, shows only the
                    // consolation text.
                    if (AwardsModel.PrizeLevel > 0)
                    {
                        res.Msg = "恭喜抽中" + word + "\n获得 " + AwardsModel.AwardTitle;
                    }
                    else
                    {
                        res.Msg = word;
                    }
                }
                else
                {
                    res.Msg = word;
                }
                // Returns the final award id, which after a stock downgrade is the PrizeLevel 0
                // award rather than the one first drawn.
                res.Data = AwardsModel.AwardId;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");

                res.Msg = "数据异常，请稍后重试！";
            }
            res.Costtime = CommonHelper.TimerEnd(Timer);
            return res;
        }

        /// <summary>
        /// 获取是否核销员权限
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<int> GetVerifyClerkMark(ReqRaffleActivityModel data)
        {
            ResValueEntity<int> res = new ResValueEntity<int>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                res.Error(client);
                return res;
            }
            var Timer = Learun.Util.CommonHelper.TimerStart();
            ActivityInfo info = new ActivityInfo(client);

            // The response comes straight from ActivityInfo.GetVerifyClerkMark, so its Code, Msg
            // and Data pass through unchanged; only Costtime is added here.
            res = info.GetVerifyClerkMark(data);
            res.Costtime = CommonHelper.TimerEnd(Timer);
            return res;
        }

    }
}
