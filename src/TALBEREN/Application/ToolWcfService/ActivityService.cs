/*
 * Serves prize-redemption lookups and raffle-activity data for client apps. Each public method
 * follows the same order: verify the caller into the shared client field, return that error if
 * verification fails, start a stopwatch, scope the request to the verified customer, call the
 * business layer (StoreAwardLogBLL, StoreRedemptionLogBLL or ActivityInfo), and set Costtime on
 * success. Exceptions become an error response that carries the method name, the serialized
 * request and the exception message. The large-screen raffle method also builds display text and a
 * mini-program code placement, and caches the whole response in redisCache per customer and
 * activity.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_StoreActivity;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ActivityService : IActivityService
    {
        #region  奖品兑奖
        /// <summary>
        /// 获取奖品核销/兑换基础信息
        /// </summary>
        /// <param name="data">优惠券渠道</param>
        /// <returns></returns>
        public ResEntity<ResAwardRedeemModel> GetResAwardRedeemModel(ReqAwardPrizeModel data)
        {
            ResEntity<ResAwardRedeemModel> resEntity = new ResEntity<ResAwardRedeemModel>();
            // client is an instance field that every method overwrites, so later steps in the same
            // call read the result of this verification.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                // On failed verification the method returns before the stopwatch starts, so
                // Costtime stays unset on this path.
                resEntity.Error(client);
                return resEntity;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // Overwrites any caller-supplied CustomerId with the verified one, so the lookup
                // cannot target another customer's awards.
                data.CustomerId = client.Data.CustomerId;
                var obj = new StoreAwardLogBLL().GetAwardRedeemModel(data.ToJson());
                resEntity.Data = obj;
                resEntity.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                // Frame 0 of a new StackTrace is the current method, so the logged text starts
                // with this method's name. Msg is assigned after Error, so any Msg that Error sets
                // is replaced by the user-facing text.
                resEntity.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message));
                resEntity.Msg = "数据异常，请重新获取！";
            }
            resEntity.Costtime = CommonHelper.TimerEnd(stopwatch);
            return resEntity;
        }

        /// <summary>
        /// 获取兑换记录列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResCustomerRedemptionModel>> GetRedemptionLogList(ReqAwardPrizeModel data)
        {
            ResEntity<List<ResCustomerRedemptionModel>> resEntity = new ResEntity<List<ResCustomerRedemptionModel>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                resEntity.Error(client);
                return resEntity;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                ClientEntity clientEntity = TjCommon.GetUser(client);
                // CustomerId comes from TjCommon.GetUser rather than directly from client.Data. It
                // still overrides whatever the caller sent.
                data.CustomerId = clientEntity.CustomerId;
                StoreRedemptionLogIBLL storeRedemptionLogIBLL = new StoreRedemptionLogBLL();
                // pageination is null when the request has no usable paging, and the BLL is then
                // called without paging.
                var pageination = ConvertObject.ComparePage(data.Pagination);
                if (pageination != null && data.ProcessMark == 1)
                {
                    // With ProcessMark 1, the sort column is forced to ModifyDate. This only
                    // happens when paging is present, because otherwise there is no pagination
                    // object to carry it.
                    pageination.sidx = "ModifyDate";
                }
                IEnumerable<ResCustomerRedemptionModel> list = storeRedemptionLogIBLL.GetResCustomerRedemptionList(data.ToJson(), pageination);
                resEntity.Data = list != null ? list.ToList() : null;
                // Paged requests report the total from pageination.records, filled in by the
                // query. Unpaged ones report the list length, so five rows without paging give
                // RecordCount 5.
                resEntity.RecordCount = pageination != null ? pageination.records : resEntity.Data.Count;
            }
            catch (Exception ex)
            {
                resEntity.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message));
                resEntity.Msg = "数据异常，请稍后重试！";
            }
            resEntity.Costtime = CommonHelper.TimerEnd(stopwatch);
            return resEntity;
        }

        /// <summary>
        /// 获取兑换记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResCustomerRedemptionModel> GetRedemptionLogModel(ReqAwardPrizeModel data)
        {
            ResEntity<ResCustomerRedemptionModel> resEntity = new ResEntity<ResCustomerRedemptionModel>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                resEntity.Error(client);
                return resEntity;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                ClientEntity clientEntity = TjCommon.GetUser(client);
                data.CustomerId = clientEntity.CustomerId;
                // The check runs after CustomerId is set but before any query. An empty
                // RedemptionLogId returns a business error with Data left null.
                if (data.RedemptionLogId.IsEmpty())
                {
                    resEntity.Msg = "请求数据不能为空!";
                    resEntity.Code = EnumCode.业务异常;
                    return resEntity;
                }
                StoreRedemptionLogIBLL storeRedemptionLogIBLL = new StoreRedemptionLogBLL();
                // Reuses the list query with no paging and keeps the first row. Data is null when
                // no log matches this id for this customer.
                ResCustomerRedemptionModel data1 = storeRedemptionLogIBLL.GetResCustomerRedemptionList(data.ToJson(), null).FirstOrDefault();
                resEntity.Data = data1;
            }
            catch (Exception ex)
            {
                resEntity.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message));
                resEntity.Msg = "数据异常，请稍后重试！";
            }
            resEntity.Costtime = CommonHelper.TimerEnd(stopwatch);
            return resEntity;
        }
        #endregion

        /// <summary>
        /// 大屏扣费抽奖信息
        /// </summary>
        /// <param name="data">当只传入客户Id时，会取进行中的活动</param>
        /// <returns></returns>
        public ResEntity<ResStoreRaffleActivityModel> GetResStoreRaffleActivityModel(ReqRaffleActivityModel data)
        {
            // These four values become StartX/EndX and StartY/EndY of the PositionBean attached to
            // the mini-program code below.
            int X1 =  450;   int X2 =  756;   int Y1 =  470;   int Y2 =  776;//大小包小程序码		
            ResEntity<ResStoreRaffleActivityModel> resEntity = new ResEntity<ResStoreRaffleActivityModel>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                resEntity.Error(this.client);
                return resEntity;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                ///应用版本（暂无：10APP/11APP(分拣)、20微信公众号、21微信小程序、31微信小店、40H5、51PC）
                if (client.AppId == "21")
                {
                    // Only the AppId "21" branch continues. VisitId is always taken from the
                    // verified user here, so a caller-supplied VisitId is ignored.
                    data.VisitId = TjCommon.GetUser(client).UserId;/// 生活号的UserId所对应金店的CustomerId
                }
                else
                {
                    // Any other AppId is rejected before the activity lookup.
                    resEntity.Msg = "请在智慧金店大屏上重新获取!";
                    resEntity.Code = EnumCode.业务异常;
                    return resEntity;
                }
                // Even for AppId "21" the user may have no UserId, which is treated as not logged
                // in.
                if (data.VisitId.IsEmpty())
                {
                    resEntity.Msg = "请先完成登录!";
                    resEntity.Code = EnumCode.业务异常;
                    return resEntity;
                }
                // ActivityInfo resolves the activity and its awards. Passing only the customer
                // makes it pick the running activity, per the parameter note.
                ResEntity<ResRaffleActivityFatModel> resActivityFat = new ActivityInfo(client).GetRaffleActivityFatModel(data, null);
                if (resActivityFat.Code != EnumCode.成功 || resActivityFat.Data.IsEmpty())
                {
                    // Reuses the inner message when there is one. It falls back to the no-activity
                    // text when that message is empty, and the Code is always a business error.
                    resEntity.Msg = resActivityFat.Msg;
                    if (resEntity.Msg.IsEmpty())
                    {
                        resEntity.Msg = "暂未上线活动";
                    }
                    resEntity.Code = EnumCode.业务异常;
                    return resEntity;
                }
                ResStoreRaffleActivityModel resStoreRaffleActivityModel = new ResStoreRaffleActivityModel();
                ResRaffleActivityModel raffleActivityModel = resActivityFat.Data.RaffleActivityModel;
                // Only awards with ActivityAwardsType 2 go into the prize pool text, ordered by
                // ProbabilityDescription.
                List<ResActivityAwardsModel> prizeModels = resActivityFat.Data.ActivityAwardsModels.Where(m => m.ActivityAwardsType == 2).OrderBy(m=>m.ProbabilityDescription).ToList();
                #region  抽奖活动信息处理
                // StartDate and EndDate are reformatted in place to minute precision with "/"
                // separators, because the activity-time text below reads these same fields.
                raffleActivityModel.StartDate = raffleActivityModel.StartDate.ToDate().ToMiniuteString("/");
                raffleActivityModel.EndDate = raffleActivityModel.EndDate.ToDate().ToMiniuteString("/");                
                resStoreRaffleActivityModel.BackgroundImage = Config.GetValue("RaffleActivityBackgroundImg");
                resStoreRaffleActivityModel.BackgroundColor = "#f45a24";
                raffleActivityModel.SubTitle = "实体店智慧大屏扫一扫“抽奖二维码”进入活动";
                #endregion
                 
                // 分享信息
                ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                ClientEntity user = TjCommon.GetUser(client);
                var isRedis = true;
                // The key needs the activity id, which is why the cache check comes after the
                // activity lookup. Different customers or activities get separate entries.
                var cacheKey  = "ToolWcfService_ActivityService_GetResStoreRaffleActivityModel_"+user.CustomerEnCode+"_"+ raffleActivityModel?.ActivityId;
                if (isRedis)
                {
                    var aa = redisCache.GetCache<ResEntity<ResStoreRaffleActivityModel>>(cacheKey);
                    if (aa.IsNotEmpty())
                    {
                        // A cache hit returns the stored response as is, with only Costtime
                        // refreshed to this call's elapsed time.
                        aa.Costtime = CommonHelper.TimerEnd(stopwatch);
                        return aa;
                    }
                }
                
                // The mini-program code URL comes from ZJCommonInfo for the lottery page. The
                // null-conditionals leave Url null when that call returns no data.
                resStoreRaffleActivityModel.WxAttachPosition = new AttachPositionBean()
                {
                    Url = zJCommonInfo.GetMiniProCodeUrl(new ReqGetWinMiniProCodeUrlModel()
                    {
                        Url = "pages/activity_lottery/index",
                        CategoryId = "P_08",
                        SceneParam = "P_08,activity"
                    }, null)?.Data?.ToString(),
                    PositionBean = new PositionBean(){
                        StartX = X1,
                        EndX = X2,
                        StartY = Y1,
                        EndY = Y2
                    }
                };//小程序码整体返回
                ResCommonAPPSkinDetail resCommonAPPSkinDetail_1 = new ResCommonAPPSkinDetail();
                //小程序端
                ReqCommonAPPModel reqCommonAPPModel = new ReqCommonAPPModel
                {
                    ScenesIds = new List<string> { "CustomerServiceInfo" }//场景
                };
                // Looks up the customer's app skin. Without one, resCommonAPPSkinDetail_1 stays a
                // blank object, and the contact in the rules text is then whatever its default
                // ValueB holds.
                var chuli = zJCommonInfo.GetResCustomerAPPSkin(new { CustomerId = user.CustomerId }.ToJson(), client, true);
                if (chuli != null)
                {
                    // The list is already filtered to CustomerServiceInfo, so the loop maps only
                    // the first match into resCommonAPPSkinDetail_1. Its ValueB is used as the
                    // customer-service contact.
                    var _ebll = zJCommonInfo.GetResAPPSkinDetails(null, new { APPSkinId = chuli.APPSkinId }.ToJson(), null).Where(p => p.ScenesId == "CustomerServiceInfo").ToList();
                    foreach (var p in _ebll)
                    {
                        if (p.ScenesId == "CustomerServiceInfo")
                        {
                            CommonMethod.Mapper(p, ref resCommonAPPSkinDetail_1);
                            break;
                        }
                    }
                }
                // Turns the filtered awards into display lines. Their ItemContent values are
                // joined with newlines into the prize-pool section of the rules.
                List<string> prizeNames = ConvertMethod.GetPrizeItems(prizeModels)?.Select(e => e.ItemContent).ToList();
                resStoreRaffleActivityModel.ContentAttachPositionBean = new AttachPositionBean()
                {
                    Url = Config.GetValue("ActivityContentHeaderImg"),
                    AttachItems = new List<StrategyItemModel>
                    {
                        new StrategyItemModel { ItemTitle = "活动时间", ItemContent = $"{raffleActivityModel.StartDate} - {raffleActivityModel.EndDate} \n{raffleActivityModel.SubTitle}"},
                        new StrategyItemModel { ItemTitle = "玩法攻略", ItemContent = $"1.参与规则：\n1.1活动期间，可通过点击页面中“开启抽奖”按钮参与抽奖，用户有机会获得奖品。\n1.2活动期间内，用户通过完成任务列表中的任务，可获得更多抽奖机会。\n\n2.活动奖品池明细：\n{string.Join("\n", prizeNames)}\n\n3.奖品发放规则：\n3.1 实物: 中奖用户请在{raffleActivityModel.RedemptionEndDate.ToDate().ToMiniuteString("/")} 前联系店员到店领取。\n3.2 虚拟：获奖当日将自动发放至用户账号，具体使用时间、使用门槛等规则详见券面信息。\n\n"},
                        new StrategyItemModel { ItemTitle = "其他规则", ItemContent = $"1.每个用户仅限使用一个账号参与活动（同一账号、手机号、移动设备、身份证以及其他信息相同均视为同一账号）。\n2.活动期间，如出现不可抗力或者情势变更的情况，包括但不限于重大灾害事件、黑客攻击、系统谷中、活动受政府机关指令需停止举办或调整本活动的，本公司可依据相关法律法规的规定调整/暂停或提前终止活动。\n3.活动期间，用户不得使用任何外挂、插件以及其他破坏活动规则、违背活动公平原则的方式参加本次活动（如批量注册、恶意购买、虚假分享、倒买倒卖、虚假交易等），用户不得进行有组织的作弊行为，否则本公司有权取消用户参与活动资格，取消已经领取或者使用的活动奖品，必要时公司将取消其后续参与的任何活动权利，并追究法律责任。\n4.若对本活动规则有任何疑问，请联系客服 {resCommonAPPSkinDetail_1?.ValueB}。"}
                    },
                    BackgroundColor = "#f1481b",
                    BackgroundRedius = "10"
                };
                // Costtime is set before writing, so the cached copy holds this build's time until
                // a hit overwrites it.
                resEntity.Data = resStoreRaffleActivityModel;
                resEntity.Costtime = CommonHelper.TimerEnd(stopwatch);
                // The entry expires after the number of minutes in the LongDataExpireTime setting,
                // counted from now.
                if (isRedis)
                    redisCache.WriteCache(resEntity, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
            }
            catch (Exception ex)
            {
                resEntity.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message));
                resEntity.Msg = "数据异常，请稍后重试！";
            }
            return resEntity;
        }


        /// <summary>
        /// 多活动获取小程序/公众号/APP当前的活动（提供上层专用获取接口）
        /// </summary>
        /// <param name="data">VisitId非必填，目前只对智慧商品大屏批量获取多个活动时提供需要将未登录的用户返回非当前客户数据字段(用于判断登录状态)</param>
        /// <returns></returns>
        public ResEntity<ResRaffleActivityFatModel> GetCurrRaffleActivityFatModel(ReqRaffleActivityModel data)
        {
            ResEntity<ResRaffleActivityFatModel> resEntity = new ResEntity<ResRaffleActivityFatModel>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                resEntity.Error(this.client);
                return resEntity;
            }
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                ///应用版本（暂无：10APP/11APP(分拣)、20微信公众号、21微信小程序、31微信小店、40H5、51PC）
                if (client.AppId == "21")
                {
                    // With AppId "21", VisitId is replaced by the verified user's UserId. With
                    // AppIds other than "21" or "31", the caller's VisitId is kept as sent.
                    data.VisitId = TjCommon.GetUser(client).UserId;/// 生活号的UserId所对应金店的CustomerId
                }
                if (client.AppId == "31")
                {
                    // With AppId "31", UniqueId must be present, since it becomes the VisitId. A
                    // request with an empty UniqueId is stopped here even if it carries a VisitId.
                    if (data.UniqueId.IsEmpty())
                    {
                        resEntity.Msg = "请先完成微信授权!";
                        resEntity.Code = EnumCode.业务异常;
                        return resEntity;
                    }
                    data.VisitId = data.UniqueId;
                }
                // A final guard for every AppId: an empty VisitId at this point, however it was
                // reached, returns a business error.
                if (data.VisitId.IsEmpty())
                {
                    resEntity.Msg = "请先完成登录!";
                    resEntity.Code = EnumCode.业务异常;
                    return resEntity;
                }
                // Replaces resEntity entirely, so Code, Msg and Data are exactly what ActivityInfo
                // returned. Only Costtime is added afterwards.
                resEntity = new ActivityInfo(client).GetRaffleActivityFatModel(data, null);
            }
            catch (Exception ex)
            {
                // If the exception comes from inside the lookup, resEntity is still the original
                // object, since the assignment never completed.
                resEntity.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message));
                resEntity.Msg = "数据异常，请稍后重试！";
            }
            resEntity.Costtime = CommonHelper.TimerEnd(stopwatch);
            return resEntity;
        }
    }
}
