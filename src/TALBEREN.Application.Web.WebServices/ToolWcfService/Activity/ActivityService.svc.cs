/*
 * Serves store-activity prize redemption: clerks and consumers look up redemption logs, and clerks
 * mark a prize as redeemed. Every method follows the same path. It verifies the request into the
 * class-level client, resolves the calling customer with TjCommon.GetUser and overwrites
 * CustomerId on the request. It then validates and queries StoreRedemptionLogBLL with the whole
 * request serialized to JSON. Failures come back as a ResEntity with Code Fail and a message
 * rather than an exception, and any exception is caught and folded into res.Error. Clerk list
 * results are cached in redisCache under keys that RedeemPrize later removes, so the key format is
 * shared between those two methods.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_StoreActivity;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using ReqRaffleActivityModel = TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqRaffleActivityModel;
namespace TALBEREN.Application.ToolWcfService
{
    public partial class ActivityService : IActivityService
    {
        #region 售货员领奖 售货员查询兑奖码详情
        /// <summary>
        /// Returns the first redemption log matching RedemptionLogId or RedemptionNo for the
        /// caller's customer. It first confirms that the customer has a mini-program record and
        /// that UniqueId belongs to a verified clerk. The timer starts only after verification, so
        /// a verification failure returns without Costtime.
        /// </summary>
        public ResEntity<ResCustomerRedemptionModel> GetClerkRedemptionModel(ReqAwardPrizeModel data)
        {
            ResEntity<ResCustomerRedemptionModel> res = new ResEntity<ResCustomerRedemptionModel>();
            //验证请求合法 包括请求头部各参数判空 明文密钥检验 证书校验 
            client = new VerificationHelp().Verification();
            // A failed verification returns before the try block, with the error taken from client
            // itself.
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                ClientEntity ClientEntity = TjCommon.GetUser(client);
                // CustomerId always comes from the authenticated user, so the later query is
                // scoped to the caller's customer whatever the request carried.
                data.CustomerId = ClientEntity.CustomerId;
                // Either identifier is enough; only when both are empty is the request rejected.
                if (data.RedemptionLogId.IsEmpty() && data.RedemptionNo.IsEmpty())
                {
                    res.Msg = "请求数据不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                var apppmain = new ZJCommonInfo(client).GetCustomerAPPMainModel(new StoreBaseEntity { CustomerId = ClientEntity.CustomerId });
                // Rejects both a failed call and a successful call that returned no data, with the
                // same waiting message.
                if (apppmain.Code != EnumCode.Success || apppmain.Data.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "小程序正在加急申请中，请等待...";
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                ActivityInfo activityInfo = new ActivityInfo(client);
                ReqRaffleActivityModel req = new ReqRaffleActivityModel();
                req.UniqueId = data.UniqueId;
                // The clerk check's own Msg is passed back to the caller unchanged when the
                // UniqueId is not accepted.
                var resClerk = activityInfo.GetVerifyClerkMark(req);
                if (resClerk.Code != EnumCode.Success || resClerk.Data.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = resClerk.Msg;
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                //###获取兑奖记录
                ResConsumerRedemptionModel reslog = new ResConsumerRedemptionModel();

                // The request, including the injected CustomerId, is handed to the query as JSON
                // rather than as separate arguments.
                var entityLogs = new StoreRedemptionLogBLL().GetResConsumerRedemptionList(data.ToJson());
                // Only the first match is returned; no match at all is reported as an invalid
                // redemption code.
                var entityLog = entityLogs.FirstOrDefault();
                if (entityLog.IsEmpty())
                {
                    res.Msg = "兑奖码无效！";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                res.Data = entityLog;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                // The logged exception carries this method's name (frame 0 of a fresh stack trace)
                // plus the request JSON, while the caller sees only the generic retry message set
                // next.
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请稍后重试！";
            }
            // Costtime is set here on both the success path and the exception path.
            res.Costtime = CommonHelper.TimerEnd(timer);
            return res;
        }

        /// <summary>
        /// Clerk+Customer
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResCustomerRedemptionModel>> GetClerkRedemptionLogList(ReqAwardPrizeModel data)
        {
            // Lists redemption logs for the caller's customer, narrowed to one clerk when UniqueId
            // is given. Unpaged results are cached, and this method sets no Costtime.
            ResEntity<List<ResCustomerRedemptionModel>> res = new ResEntity<List<ResCustomerRedemptionModel>>();
            //验证请求合法 包括请求头部各参数判空 明文密钥检验 证书校验 
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ClientEntity ClientEntity = TjCommon.GetUser(client);
                //验证数据合法性

                bool isCache = data.Pagination.IsEmpty();
                data.CustomerId = ClientEntity.CustomerId;
                // Key example: customer code C1, UniqueId u9, clerk id k3 and PrizeStatus 0 give
                // "…GetClerkRedemptionLogList_C1_u9_k3_0". RedeemPrize removes keys of exactly
                // this shape.
                string cacheKey = "ToolWcfService_ActivityService_GetClerkRedemptionLogList_" + ClientEntity.CustomerEnCode;
                if (data.UniqueId.IsNotEmpty())
                {
                    cacheKey += "_" + data.UniqueId;
                    // A UniqueId that does not resolve to a clerk ends the call with the lookup's
                    // message. A resolved clerk id both filters the query and extends the key.
                    var resClerk = new ZJCommonInfo(client).GetCustomerClerkModel(new ReqConsumerModel { UniqueId = data.UniqueId });
                    if (resClerk.Code != EnumCode.Success || resClerk.Data.IsEmpty())
                    {
                        res.Msg = resClerk.Msg;
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    data.CustomerClerkId = resClerk.Data.CustomerClerkId;
                    cacheKey += "_" + data.CustomerClerkId;
                    // Only clerk-scoped queries default to enabled logs, and only when the caller
                    // left EnabledMark unset.
                    if (data.EnabledMark.IsEmpty())
                    {
                        data.EnabledMark = 1;
                    }
                }
                // Requests with different PrizeStatus values get separate cache entries.
                if (!data.PrizeStatus.IsEmpty())
                {
                    cacheKey += $"_{data.PrizeStatus}";
                }
                //允许缓存
                if (isCache)
                {
                    var rescacheData = redisCache.GetCache<ResEntity<List<ResCustomerRedemptionModel>>>(cacheKey);
                    // A cache hit returns the stored response as-is, including its RecordCount and
                    // message.
                    if (rescacheData != null) { return rescacheData; }

                }


                // ComparePage can yield null, which is checked here. When it does not, the sort
                // column is forced to ModifyDate, replacing any sidx from the caller.
                Pagination page = ConvertObject.ComparePage(data.Pagination);
                if (page != null)
                {
                    page.sidx = "ModifyDate";
                }
                var entityLogs = new StoreRedemptionLogBLL().GetResConsumerRedemptionList(data.ToJson(), page);
                res.Data = entityLogs.ToList();
                // When paged, the total is read from page.records after the query; otherwise the
                // returned list's count is used.
                res.RecordCount = page != null ? page.records : res.Data.Count;

                //允许缓存
                if (isCache)
                {
                    // The entry expires after the number of minutes in the DataExpireTime setting
                    // and is written only for unpaged requests.
                    redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));

                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请稍后重试！";
            }
            return res;
        }

        /// <summary>
        /// 售货员兑换 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity RedeemPrize(ReqAwardPrizeModel data)
        {
            // Marks a redemption log as redeemed by the clerk identified by UniqueId. Both
            // RedemptionNo and UniqueId are required.
            ResEntity res = new ResEntity();
            //验证请求合法 包括请求头部各参数判空 明文密钥检验 证书校验 
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ClientEntity ClientEntity = TjCommon.GetUser(client);
                data.CustomerId = ClientEntity.CustomerId;
                if (data.RedemptionNo.IsEmpty() || data.UniqueId.IsEmpty())
                {
                    res.Msg = "请求数据不能为空!";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // The UniqueId must resolve to a clerk; the clerk id is stored on the log as the
                // one who handed out the prize.
                var resClerk = new ZJCommonInfo(client).GetCustomerClerkModel(new ReqConsumerModel { UniqueId = data.UniqueId });
                if (resClerk.Code != EnumCode.Success || resClerk.Data.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "用户非顾问!";
                    return res;
                }
                var clerk = resClerk.Data;
                //###获取兑奖记录
                StoreRedemptionLogBLL storeRedemptionLogBLL = new StoreRedemptionLogBLL();
                // The log is found with no pagination, and the first match is used.
                var entityLogs = storeRedemptionLogBLL.GetPageList(null, data.ToJson());
                var entityLog = entityLogs.FirstOrDefault();
                if (entityLog.IsEmpty())
                {
                    res.Msg = "查无对应抽奖记录，请确认数据正常！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // Checks run in order (already redeemed, then disabled, then past deadline), and
                // the first that applies decides the message.
                if(entityLog.ProcessMark == 1)
                {
                    res.Msg = "此奖品已兑换！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                if (entityLog.EnabledMark != 1)
                {
                    res.Msg = "此奖品已失效！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // An empty RedemptionEndDate means no deadline; a set one is compared with the
                // server's local time.
                if (entityLog.RedemptionEndDate.IsNotEmpty() && entityLog.RedemptionEndDate.ToDate() < DateTime.Now)
                {
                    res.Msg = "已超过兑奖期限！";
                    res.Code = EnumCode.Fail;
                    return res;
                }
                // The three fields are updated in memory and then saved together under the log's
                // RedemptionLogId.
                entityLog.ProcessMark = 1;
                entityLog.CustomerClerkId = clerk.CustomerClerkId;
                entityLog.ModifyDate = DateTime.Now;
                storeRedemptionLogBLL.SaveEntity(entityLog.RedemptionLogId, entityLog);
                // Drops the two cached clerk lists for this clerk: the one keyed with PrizeStatus
                // 0 and the one with no PrizeStatus. Cached lists under other PrizeStatus values
                // stay until they expire.
                redisCache.RemoveCache("ToolWcfService_ActivityService_GetClerkRedemptionLogList_" + ClientEntity.CustomerEnCode + "_" + data.UniqueId + "_" + clerk.CustomerClerkId + "_0");
                redisCache.RemoveCache("ToolWcfService_ActivityService_GetClerkRedemptionLogList_" + ClientEntity.CustomerEnCode + "_" + data.UniqueId + "_" + clerk.CustomerClerkId);
                res.Msg = "已兑换成功！";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请稍后重试！";
            }
            return res;
        }

        /// <summary>
        /// 消费者中奖记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResCustomerRedemptionModel>> GetConsumerRedemptionLogList(ReqAwardPrizeModel data)
        {
            // Lists a consumer's own redemption logs, narrowed to their activity account when
            // UniqueId is given.
            ResEntity<List<ResCustomerRedemptionModel>> res = 
                new ResEntity<List<ResCustomerRedemptionModel>>();
            client = new VerificationHelp().Verification();//验证请求合法 包括请求头部各参数判空 明文密钥检验 证书校验 


            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ClientEntity ClientEntity = TjCommon.GetUser(client);//验证数据合法性


                // With isCache false, each call goes to the store, and the cache read and write
                // below are skipped.
                bool isCache = false;
                data.CustomerId = ClientEntity.CustomerId;
                string cacheKey = "ToolWcfService_ActivityService_GetConsumerRedemptionLogList_" + ClientEntity.CustomerEnCode;
                if (data.UniqueId.IsNotEmpty())
                {
                    cacheKey += "_" + data.UniqueId;
                    ActivityInfo activityInfo = new ActivityInfo(client);
                    // UniqueId is passed as both UniqueId and VisitId to find the consumer's
                    // activity account.
                    var resAccount = activityInfo.GetResActiveAccountModel(new ReqRaffleActivityModel { UniqueId = data.UniqueId, VisitId = data.UniqueId });
                    if (resAccount.Code != EnumCode.Success)
                    {
                        res.Msg = resAccount.Msg;
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    data.AccountId = resAccount.Data.AccountId;
                    // As in the clerk list, enabled logs are the default only for account-scoped
                    // queries.
                    if (data.EnabledMark.IsEmpty())
                    {
                        data.EnabledMark = 1;
                    }
                }
                if (isCache)
                {
                    var rescacheData = redisCache.GetCache<ResEntity<List<ResCustomerRedemptionModel>>>(cacheKey);
                    if (rescacheData != null) { return rescacheData; }

                }
                Pagination page = ConvertObject.ComparePage(data.Pagination);
                // Unlike the clerk list, the caller's sort column is kept, and CreateDate is used
                // only when none is given.
                if (page != null && page.sidx.IsEmpty())
                {
                    page.sidx = "CreateDate";
                }
                var entityLogs = new StoreRedemptionLogBLL().GetResConsumerRedemptionList(data.ToJson(), page);
                res.Data = entityLogs.ToList();
                res.RecordCount = page != null ? page.records : res.Data.Count;

                //允许缓存
                if (isCache)
                {
                    redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));

                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请稍后重试！";
            }
            return res;
        }

        /// <summary>
        /// 获取消费者中奖
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResConsumerRedemptionModel> GetConsumerRedemptionModel(ReqAwardPrizeModel data)
        {
            // Returns one redemption log for the consumer's account, together with pickup contact
            // details. Those details start from the customer profile and can be replaced by values
            // from the customer's app skin.
            ResEntity<ResConsumerRedemptionModel> res = new ResEntity<ResConsumerRedemptionModel>();
            //验证请求合法 包括请求头部各参数判空 明文密钥检验 证书校验 
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                ClientEntity ClientEntity = TjCommon.GetUser(client);
                data.CustomerId = ClientEntity.CustomerId;
                if (data.RedemptionLogId.IsEmpty() && data.RedemptionNo.IsEmpty())
                {
                    res.Msg = "请求数据不能为空!";
                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";

                    res.Code = EnumCode.Fail;
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                // The null-conditional access lets a null response and an empty Data both fall
                // into the single IsEmpty check below.
                var apppmain = (new ZJCommonInfo(client).GetCustomerAPPMainModel(new StoreBaseEntity { CustomerId = ClientEntity.CustomerId }))?.Data;
                if (apppmain.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "小程序正在加急申请中，请等待...";
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                ActivityInfo activityInfo = new ActivityInfo(client);
                var resAccount = activityInfo.GetResActiveAccountModel(new ReqRaffleActivityModel { UniqueId = data.UniqueId, VisitId = data.UniqueId });
                // The account must exist; its id then restricts the log query to this consumer.
                if (resAccount.Code != EnumCode.Success || resAccount.Data.IsEmpty())
                {
                    res.Msg = resAccount.Msg;
                    res.Code = EnumCode.Fail;
                    return res;
                }
                data.AccountId = resAccount.Data.AccountId;
                ResConsumerRedemptionModel reslog = new ResConsumerRedemptionModel();

                // No matching log is a successful call with null Data and a "no data" message, so
                // callers must check Data rather than Code.
                var entityLog = new StoreRedemptionLogBLL().GetEntitiesByQuery(data.ToJson()).FirstOrDefault();
                if (entityLog.IsEmpty())
                {
                    res.Msg = "查无数据";
                    res.Code = EnumCode.Success;
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                reslog.RedemptionLogModel = entityLog;
                // Defaults come from the caller's customer profile, and the nickname comes from
                // the mini-program record.
                reslog.AddressInfo = new ResAddressInfo
                {
                    Nickname = apppmain?.NickName,
                    Province = ClientEntity.Province,
                    City = ClientEntity.City,
                    County = ClientEntity.County,
                    Address = ClientEntity.Address,
                    Contact = ClientEntity.Contact,
                    Mobile = ClientEntity.Mobile,
                };
                {
                    // Only these three scene types are read from the skin details; all other
                    // details are filtered out.
                    List<string> sceneIdTypes = new List<string>() { "StoreAddressInfo", "CustomerServiceInfo", "BrandInfo" };
                    ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                    ResCommonAPPSkin resCommonAPPSkin=zJCommonInfo
                        .GetResCustomerAPPSkin(new { CustomerId = client.Data.CustomerId }.ToJson(), client, true);
                    // Without a skin record the profile defaults above are returned unchanged.
                    if(resCommonAPPSkin!=null)
                    {
                        var resCommonAPPSkinDetails =zJCommonInfo.GetResAPPSkinDetails(
                            null,
                            new { APPSkinId = resCommonAPPSkin?.APPSkinId }.ToJson()).Where(p => sceneIdTypes.Contains(p.ScenesId)).ToList();
                        foreach (var resCommonAPPSkinDetail in resCommonAPPSkinDetails)
                        {
                            // Each matching detail overwrites the field, so if a scene appears
                            // more than once, the last one wins.
                            if (resCommonAPPSkinDetail.ScenesId == "StoreAddressInfo")
                            {
                                // The address is ValueA to ValueD joined with no separator; a null
                                // part adds nothing to the string.
                                reslog.AddressInfo.Address = resCommonAPPSkinDetail.ValueA + resCommonAPPSkinDetail.ValueB + resCommonAPPSkinDetail.ValueC + resCommonAPPSkinDetail.ValueD;
                            }
                            else if (resCommonAPPSkinDetail.ScenesId == "CustomerServiceInfo")
                            {
                                // A null ValueB becomes an empty string, so a matching detail
                                // clears the profile mobile rather than keeping it.
                                reslog.AddressInfo.Mobile = resCommonAPPSkinDetail.ValueB ?? "";
                            }
                            else if (resCommonAPPSkinDetail.ScenesId == "BrandInfo")
                            {
                                // A null ValueB likewise blanks the nickname instead of falling
                                // back to the mini-program name.
                                reslog.AddressInfo.Nickname = resCommonAPPSkinDetail.ValueB ?? "";
                            }
                        }
                    }
                   
                }
                // Data is assigned only after all skin overrides have been applied.
                res.Data = reslog;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + ex.Message), "");
                res.Msg = "数据异常，请稍后重试！";
            }
            res.Costtime = CommonHelper.TimerEnd(timer);
            return res;
        }


        
        #endregion
    }
}
