/*
 * Looks up and caches consumer, app and clerk records, fetches courier tracking for an order, and
 * issues member numbers and codes. Most methods copy the optional request head into the shared
 * client field and read a Redis entry keyed by a method prefix plus the request's identifier. Only
 * on a cache miss do they query a BLL and write the result back with an expiry. Lookups that may
 * race on one key take a lock on the key string, set or wait on a short-lived Redis marker, and
 * re-read the cache before touching the database. SaveConsumerMainModel draws numbers from
 * GetMaxConsumerInitId, and GetCustomerClerkModel reuses GetResCustomerClerkList and its cache
 * key.
 */
using TALBEREN.Application.ToolService.ToolWcfService;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Cache.Factory;
using Learun.Cache.Base;
using Learun.Cache.Redis;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Learun.Util.Operat;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Threading;
using static TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqV1GetMemberDetailModel;
using static TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResV1GetMemberDetailModel;
using ApiResultData = TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ApiResultData;
using OrderPrintService = Learun.Util.Common.OrderPrintService;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// Returns the consumer whose OpenId equals data.UniqueId, served from Redis when possible
        /// and otherwise read from the database. If no record exists, a placeholder consumer is
        /// created and stored first. The result is cached for StaticDataExpireTime minutes.
        /// </summary>
        public ResEntity<ResConsumerMainModel> GetResConsumerMainModel(ReqConsumerModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResConsumerMainModel> res = new ResEntity<ResConsumerMainModel>().Create();
            if (Client != null)
            {
                // The shared client field must be set before TjCommon.GetUser(client) below,
                // because the user's CustomerId is read from it.
                client = Client;
            }

            //统计运行时间
            Stopwatch sw = CommonHelper.TimerStart();
            try
            {

                // An empty UniqueId ends the call with Code _1 before any cache or database
                // access. Costtime is set here because this return skips the timing line at the
                // end.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(sw);
                    res.Code = EnumCode._1;

                    return res;

                }
                var user = TjCommon.GetUser(client);
                // This one key is read before the lock, read again inside it, and written at the
                // end, so every path for one UniqueId shares it.
                string cachekey = $@"ToolWcfService_ZJCommonInfo_GetResConsumerMainModel_{data.UniqueId}";

                //次数较为频繁，优先从缓存获取，减少数据库IO
                bool isCache = true;
                // isCache is a local constant true, so this branch always runs.
                if (isCache)
                {
                    var isExistCache = redisCache.GetCache<ResConsumerMainModel>(cachekey);
                    if (isExistCache != null)
                    {
                        res.Data = isExistCache;
                        res.Code = EnumCode._0;
                        res.Msg = "OK";
                        return res;
                    }
                }
                // Created outside the lock so the same instance serves both the lookup and the
                // save inside it.
                ClientConsumerMainBLL bll = new ClientConsumerMainBLL();
                ResConsumerMainModel consumerContent = new ResConsumerMainModel();
                //类似CURD新增保存，由于对应CRM数据库协作有一定特殊性，此处要考虑并发问题
                lock (string.Intern(data.UniqueId))
                {
                    #region 避免并发
                    //锁2：（针对性）相同唯一Id同步
                    string lockKey2 = $@"ToolWcfService_ZJCommonInfo_GetResConsumerMainModel_UniqueId_{data.UniqueId}";
                    // A Redis marker per UniqueId is used alongside the in-process lock. If the
                    // marker is already set, this caller waits 100 ms and then continues.
                    // Otherwise it writes the marker with a one-minute expiry. The marker is not
                    // removed in this method, so it lapses on its own.
                    if (redisCache.GetCache<string>(lockKey2).IsNotEmpty())
                    {
                        Thread.Sleep(100);
                    }
                    else
                    {
                        redisCache.WriteCache<string>(data.UniqueId, lockKey2, DateTime.Now.AddMinutes(1));
                    }
                    //完成锁同态后再判断1次
                    if (isCache)
                    {
                        // Re-reading after the wait lets a record that a concurrent caller just
                        // cached be returned instead of creating a second consumer.
                        var isExistCache = redisCache.GetCache<ResConsumerMainModel>(cachekey);
                        if (isExistCache != null)
                        {
                            res.Data = isExistCache;
                            res.Code = EnumCode._0;
                            res.Msg = "OK";
                            return res;
                        }
                    }
                    #endregion

                    // UniqueId is matched against the OpenId column; this is the same value the
                    // new-record branch stores.
                    var consumer = bll.GetEntityByQuery(new { OpenId = data.UniqueId }.ToJson());
                    if (consumer.IsEmpty())
                    {//这种情况理论上不可能发生

                        // A new record links to the customer's app with Source 1 when one is
                        // found, gets a default nickname, and is saved with an empty key.
                        consumer = new ClientConsumerMainEntity();
                        APPMainEntity app = new APPMainBLL().GetEntityByQuery(new { CustomerId = user.CustomerId, Source = 1 }.ToJson());//取会员小程序模块
                        if (app != null)
                        {
                            consumer.CustomerAPPExpandId = app.APPMainId;

                        }
                        consumer.NickName = "微信用户";
                        consumer.OpenId = data.UniqueId;//unionid作为openid使用
                        bll.SaveEntity("", consumer);

                        // The record is queried again to confirm the save. If no row with a
                        // ConsumerMainId comes back, the caller gets Code _1 and nothing is
                        // cached. On success, the locally built entity is mapped.
                        var consumerResult = bll.GetEntityByQuery(new { OpenId = data.UniqueId }.ToJson());
                        if (consumerResult.IsNotEmpty() && consumerResult.ConsumerMainId.IsNotEmpty())
                        {
                            consumer.Mapper(ref consumerContent);
                        }
                        else
                        {
                            res.Msg = "用户信息异常，请重新打开!";
                            res.Costtime = CommonHelper.TimerEnd(sw);
                            res.Code = EnumCode._1;

                            return res;
                        }
                    }
                    else
                    {//待确保confirmcode
                        // An existing consumer without a ConsumerCode is saved again under its own
                        // id before mapping.
                        if (consumer.ConsumerCode.IsEmpty())
                        {
                            bll.SaveEntity(consumer.ConsumerMainId, consumer);
                        }

                        consumer.Mapper(ref consumerContent);

                    }
                    // Reached only on the success paths inside the lock, so failures are never
                    // cached.
                    redisCache.WriteCache<ResConsumerMainModel>(consumerContent, cachekey, DateTime.Now.AddMinutes(StaticDataExpireTime));

                }
                res.Data = consumerContent;
                res.Code = EnumCode._0;
                res.Msg = "获取成功!";

            }
            catch (Exception ex)
            {
                // The request is serialized into the message so the failing UniqueId appears in
                // the error record.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);

            }
            // Every path that reaches here, including the exception path, gets its elapsed time
            // recorded.
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;

        }


        /// <summary>
        /// Returns the enabled app with WeChatSource 1 that matches AppId or APPMainId. At least
        /// one of the two must be supplied. The result is cached per key.
        /// </summary>
        public ResEntity<APPMainEntity> GetAPPMainModel(string AppId = "", string APPMainId = "", RequestHead<ClientEntity> Client = null)
        {
            //获取顶级主体
            ResEntity<APPMainEntity> res = new ResEntity<APPMainEntity>().Create();
            //登录信息赋值
            if (Client != null)
            {
                // The shared client field is replaced only when a request head is supplied;
                // otherwise the earlier value stays.
                client = Client;
            }

            try
            {
                // With both identifiers empty there is nothing to key the lock or cache on, so the
                // call returns Code _1.
                if (AppId.IsEmpty() && APPMainId.IsEmpty())
                {
                    res.Code = EnumCode._1;
                    res.Msg = "请求参数不能为空！";
                    res.Data = null;
                    return res;
                }
                //有2个入口
                //可能会同时进入（下同，不再单独注释）
                string lock_key = AppId.IsEmpty() ? APPMainId : AppId;
                // The key prefers AppId. For example, AppId "" with APPMainId "m1" gives lock_key
                // "m1" and the cache key suffix "_m1".
                lock (lock_key)
                {
                    #region 避免并发
                    string lockKey2 = $"ToolWcfService_ZJCommonInfo_AppId_{lock_key}";
                    if (redisCache.GetCache<string>(lockKey2).IsNotEmpty())
                    {
                        Thread.Sleep(60);
                    }
                    else
                    {
                        // The marker expires after one minute; later callers that see it wait 60
                        // ms before reading the cache.
                        redisCache.WriteCache<string>(lock_key, lockKey2, DateTime.Now.AddMinutes(1));

                    }

                    //完成锁同态后再判断1次
                    string cachekey = $"ToolWcfService_ZJCommonInfo_GetAPPMainModel_{lock_key}";
                    // A cache hit only sets Data; Code and Msg stay as Create() left them.
                    var appResult = redisCache.GetCache<APPMainEntity>(cachekey);
                    if (appResult != null)
                    {
                        res.Data = appResult;
                    }
                    else
                    {
                        // Both identifiers go into the query as given, so an empty one is passed
                        // through alongside the other.
                        var appService = new APPMainBLL().GetEntityByQuery(new { AppId = AppId, APPMainId = APPMainId, WeChatSource = 1, Enable = 1 }.ToJson());

                        // A missing app returns Code _1 and is not cached, so the next call
                        // queries the database again.
                        if (appService.IsEmpty())
                        {
                            res.Code = EnumCode._1;
                            res.Msg = "小程序正在加急申请中，请等待...";
                            return res;
                        }
                        res.Data = appService;
                        redisCache.WriteCache<APPMainEntity>(appService, cachekey, DateTime.Now.AddMinutes(StaticDataExpireTime));
                    }
                    #endregion

                }




            }
            catch (Exception ex)
            {
                // Unlike the other methods, the original exception is passed on without the
                // request data.
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }

            return res;

        }


        /// <summary>
        /// 顾客自身小程序根据CustomerId获取app信息（主要用于租赁顾客助手）
        /// AppId这里其实是AppId_Secret组合
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<APPMainEntity> GetCustomerAPPMainModel(StoreBaseEntity data, RequestHead<ClientEntity> Client = null)
        {
            //获取顶级主体
            ResEntity<APPMainEntity> res = new ResEntity<APPMainEntity>();
            //登录信息赋值
            if (Client != null)
            {
                client = Client;
            }

            try
            {
                // CustomerId is the only key used here; without it the call returns Code _1.
                if (data.CustomerId.IsEmpty())
                {
                    res.Code = EnumCode._1;
                    res.Msg = "请求参数不能为空！";
                    res.Data = null;
                    return res;
                }
                // Lock and cache are keyed per customer, so each customer's app lookup is
                // serialized separately.
                string lock_key = data.CustomerId;

                lock (lock_key)
                {
                    #region 避免并发
                    string lockKey2 = $"ToolWcfService_ZJCommonInfo_CustomerId_{lock_key}";
                    if (redisCache.GetCache<string>(lockKey2).IsNotEmpty())
                    {
                        Thread.Sleep(60);
                    }
                    else
                    {
                        // This marker lasts LongDataExpireTime minutes instead of the one minute
                        // used in GetAPPMainModel.
                        redisCache.WriteCache<string>(lock_key, lockKey2, DateTime.Now.AddMinutes(LongDataExpireTime));

                    }
                    string cachekey = $"ToolWcfService_ZJCommonInfo_GetCustomerAPPMainModel_{lock_key}";
                    var appResult = redisCache.GetCache<APPMainEntity>(cachekey);
                    if (appResult != null)
                    {
                        res.Data = appResult;
                    }
                    else
                    {
                        // Source 1 with Enable 1 restricts the match to the customer's enabled
                        // member mini-program app.
                        var appService = new APPMainBLL().GetEntityByQuery(new { CustomerId = data.CustomerId, Source = 1, Enable = 1 }.ToJson());
                        //条件顾客自身小程序（取会员小程序模块）
                        if (appService.IsEmpty())
                        {
                            res.Code = EnumCode._1;
                            res.Msg = "小程序正在加急申请中，请等待...";
                            return res;
                        }
                        res.Data = appService;
                        // Only a found app is cached; the failure return above skips this write.
                        redisCache.WriteCache<APPMainEntity>(appService, cachekey, DateTime.Now.AddMinutes(StaticDataExpireTime));

                    }

                    #endregion

                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return res;

        }


        /// <summary>
        /// 获取配送快递112运单轨道信息
        /// </summary>
        /// <param name="data">订单请求</param> 
        /// <returns></returns>
        public ResEntity<ResExpressInfo> GetExpressInfoSF(ReqPlusOrderEntry data, RequestHead<ClientEntity> Client = null)
        {
            //获取顶级主体
            ResEntity<ResExpressInfo> res = new ResEntity<ResExpressInfo>();
            //登录信息赋值
            if (Client != null)
            {
                client = Client;
            }

            try
            {
                // Without an order id there is nothing to key the cache on or look up, so the call
                // returns Code _1.
                if (data.OrderId.IsEmpty())
                {
                    res.Msg = "订单Id不能为空！";
                    res.Code = EnumCode._1;
                    return res;
                }
                // Tracking results are cached per order id, whether or not the conversion below
                // succeeds.
                string cachekey = $@"ToolWcfService_ZJCommonInfo_GetExpressInfoSF_{data.OrderId}";

                bool isCache = true;
                if (isCache)
                {
                    // A cached result, including one cached after a failed conversion, is returned
                    // without calling the courier service.
                    var isExistCache = redisCache.GetCache<ResExpressInfo>(cachekey);
                    if (isExistCache != null)
                    {
                        res.Msg = "OK";
                        res.Data = isExistCache;
                        res.Code = EnumCode._0;
                        return res;
                    }
                }

                var orderToc = new StoreClientOrderTocBLL().GetEntity(data.OrderId);

                // The order must exist, be enabled, have AcceptType 1, and be in state 2 or 3.
                // Otherwise only Msg is set, and Code stays as the constructor left it.
                if (orderToc.IsEmpty() || orderToc.EnabledMark != 1 || !(orderToc.AcceptType == 1) || !(orderToc.OrderState == 2 || orderToc.OrderState == 3))
                {
                    res.Msg = "查无匹配数据";
                    return res;
                }
                // Exactly one StoreClientOrder must reference the order; none or several both give
                // the no-data message.
                var orderInfo = new StoreClientOrderBLL().GetEntitiesByQuery(new { ReqOrderToc = data.OrderId }.ToJson());
                if (!orderInfo.IsNotEmptyList() || orderInfo.Count() > 1)
                {
                    res.Msg = "查无匹配数据";
                    return res;
                }
                // FirstOrDefault is safe here because the check above guarantees exactly one row.
                var orderItem = orderInfo.FirstOrDefault();
                // A waybill number and a receiver mobile are both required, because both are sent
                // to the courier query.
                if (orderItem.ExpressNo.IsEmpty() || orderItem.AcceptMobile.IsEmpty())
                {
                    res.Msg = "订单暂无快递信息";
                    return res;

                }
                // Substring(7) keeps everything from the eighth character. For an 11-digit mobile
                // "13812345678" this sends "5678". A mobile shorter than seven characters throws,
                // and the catch below handles it.
                var sfResult =OrderPrintService.GetSFExpInfo(orderItem.ExpressNo, orderItem.AcceptMobile.Substring(7));
                if (sfResult.IsEmpty())
                {
                    res.Msg = "订单暂无快递信息";
                    return res;
                }

                // The raw response is parsed into ApiResultData, and ConvertMethod reports through
                // the ref flag whether it produced usable tracking.
                var apiResultData=sfResult.ToObject<ApiResultData>();
                bool success = true;
                // success starts true and is left to ConvertMethod to clear.
                var expInfo = ConvertMethod.ToResExpressInfo(apiResultData, ref success);
                res.Data = expInfo;
                if(success)
                {//成功则缓存长一些
                    // A successful conversion is cached for 60 days, and a failed one for
                    // LongDataExpireTime minutes. Either way, repeat calls inside that window
                    // return the cached value.
                    redisCache.WriteCache<ResExpressInfo>(res.Data, cachekey, DateTime.Now.AddDays(60));
                }
                else
                {
                    redisCache.WriteCache<ResExpressInfo>(res.Data, cachekey, DateTime.Now.AddMinutes(LongDataExpireTime));
                }

            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return res;

        }




        ///<summary>
        /// 生成初始化会员编码
        /// </summary>
        /// <returns></returns>
        public int GetMaxConsumerInitId()
        {
            //id关键 锁
            try
            {
                // The counter lives in Redis under this key, read and written directly through
                // RedLockCache._db.
                string redisKey = $"ToolWcfService_ZJCommonInfo_GetMaxConsumerInitId";
                string lockKey = "ToolWcfService_Source_MaxConsumerInitId";
                // The delegate runs only while the Redis lock named by lockKey is held, so each
                // read-increment-write step is done by one caller at a time.
                Func<int> func = () =>
                {//获取累加依赖DB
                    // A missing key reseeds the counter from the database's current maximum.
                    var lastIndex = Learun.Cache.Redis.RedLockCache._db.StringGet(redisKey);
                    int customerIntId = 0;
                    if (lastIndex.IsEmpty())
                    {
                        //redis缓存异常取个获取DB最大值，例如redis异常情况，启动时依赖DB
                        customerIntId = new ClientConsumerMainService().GetCustomerIntId();
                    }
                    else
                    {
                        //累加
                        int.TryParse(lastIndex, out customerIntId);
                    }

                    // For example, a stored "1041" yields 1042, which is written back and
                    // returned.
                    customerIntId = customerIntId + 1;
                    //存入，设置过期时长
                    Learun.Cache.Redis.RedLockCache._db.StringSet(redisKey, customerIntId.ToString(), TimeSpan.FromMinutes(10));
                    return customerIntId;
                };
                // Item1 reports whether the locked call produced a value; when it is false the
                // method falls through and returns 0.
                var getResultRes = Learun.Cache.Redis.RedLockCache.GetRedisLock<int>(lockKey, func, 30, 30, 250);
                if (getResultRes.Item1)
                {
                    return getResultRes.Item2;
                }

            }
            catch (Exception ex)
            {
                // Any failure is rethrown with the method name prefixed, so callers see an
                // exception rather than 0.
                throw new Exception(" GetMaxConsumerInitId 数据获取异常！" + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// 保存会员信息
        /// </summary>
        /// <param name="ConsumerMainId"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool SaveConsumerMainModel(string ConsumerMainId = "", ClientConsumerMainEntity entity = null, int retryNum=1)
        {
            // Returns true once WcfSaveEntity completes. It returns false when loading, numbering
            // or both save attempts fail; those failures are logged rather than thrown.
            bool success = true;
            try
            {
                var bll = new ClientConsumerMainBLL();
                // When only an id is given, the entity is loaded from the database. With neither
                // an id nor an entity, entity stays null, and the access below throws into the
                // outer catch, which returns false.
                if (ConsumerMainId.IsNotEmpty() && entity.IsEmpty())
                {
                    entity = bll.GetEntity(ConsumerMainId);
                    
                }
                //notice:会员码已废弃
                //允许后续补充（自动更新场景情况太多了，最终还是转移到后台工具运行去维护）
                if (entity.ConsumerIntId.IsEmpty() || entity.ConsumerCode.IsEmpty()|| retryNum == 0)
                {
                    
                    // A number is drawn when the entity lacks either field, or always on the retry
                    // pass (retryNum 0), so a retry never reuses the number that just failed.
                    entity.ConsumerIntId = GetMaxConsumerInitId();
                    entity.ConsumerCode = Str.getLongEncode32(entity.ConsumerIntId.Value);
                }
                // Fills the code from an existing ConsumerIntId in case the branch above did not
                // assign one.
                if (entity.ConsumerCode.IsEmpty())
                {
                    entity.ConsumerCode = Str.getLongEncode32(entity.ConsumerIntId.Value);
                }
                try
                {
                    // The save uses the entity's own ConsumerMainId, not the parameter, so an
                    // entity passed in directly decides which record is written.
                    bll.WcfSaveEntity(entity.ConsumerMainId, entity);
                    success = true;
                }
                catch(Exception ex)
                {
                    // On the first failure, the cache entry with the counter's key name is
                    // removed, and the method calls itself once with retryNum 0. If that retry
                    // also fails, the throw below is caught by the retry's own outer catch, which
                    // logs it and returns false.
                    success = false;
                    redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetMaxConsumerInitId");//异常则回退
                    if (retryNum == 0)
                    {
                        throw new Exception(" SaveConsumerMainModel 数据保存异常！" + ex.Message);
                    }
                    success = SaveConsumerMainModel(ConsumerMainId, entity, 0);
                }
            }
            catch (Exception ex)
            {
                Utils.Info("SaveConsumerMainModel", ex.Message);
                success = false;
            }
            return success;
        }


        /// <summary>
        /// Returns the clerks of the current user's customer. On any failure, or when there are
        /// none, it returns an empty list rather than null.
        /// </summary>
        public List<ResCustomerClerkModel> GetResCustomerClerkList(ReqConsumerModel data = null, RequestHead<ClientEntity> Client = null)

        {
            List<ResCustomerClerkModel> result = new List<ResCustomerClerkModel>();

            if (Client != null)//登录信息赋值
            {
                client = Client;
            }
            try
            {
                // The user comes from the shared client field, so it must already hold a request
                // head.
                var user = TjCommon.GetUser(client);
                bool isCache = true;
                // The key is per CustomerEnCode and is shared with GetCustomerClerkModel, so both
                // read and refresh one cached list.
                string cachekey = $@"ToolWcfService_ZJCommonInfo_GetResCustomerClerkList_{user.CustomerEnCode}";//现由于后台维护，缓存要频闪才行
                if (isCache)
                {
                    var isExistCache = redisCache.GetCache<List<ResCustomerClerkModel>>(cachekey);
                    // An empty cached list counts as a miss, so a customer with no clerks queries
                    // the database on every call.
                    if (isExistCache.IsNotEmptyList())
                    {
                        return isExistCache;
                    }
                }

                ClientCustomerClerkBLL bll = new ClientCustomerClerkBLL();
                // A null pagination argument is passed, and results are filtered only by
                // CustomerId.
                var list = bll.GetWcfPageList(null, new { CustomerId = user.CustomerId }.ToJson()).ToList();
                if (list.IsNotEmptyList())
                {
                    if (isCache)
                    {
                        // Only non-empty lists are cached, so an empty result is never stored.
                        redisCache.WriteCache<List<ResCustomerClerkModel>>(list, cachekey, DateTime.Now.AddMinutes(LongDataExpireTime));

                    }
                    result = list;
                }
            }
            catch(Exception ex)
            {
                // Errors are logged and swallowed; the caller cannot tell a failure from an empty
                // list.
                Utils.Info(MethodBase.GetCurrentMethod().Name, "ErrMsg:" + ex.Message);
            }
            

            return result;

        }



        /// <summary>
        /// 获取当前顾客的顾问信息，当前小程序<see cref="Client.Body.AppId"/>获取对应的顾问小程序ASSID
        /// 1、判断是否是顾问，2获取对应的顾问小程序  
        /// 获取当前并关注的顾问小程序关联的app 租赁小程序+顾问小程序 特殊处理
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResCustomerClerkModel> GetCustomerClerkModel(ReqConsumerModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResCustomerClerkModel> result = new ResEntity<ResCustomerClerkModel>();

            if (Client != null)
            {
                //登录信息赋值
                client = Client;
            }

            try
            {

                // UniqueId is compared with each clerk's WechatId, so without it no match is
                // possible.
                if (data.UniqueId.IsEmpty())
                {
                    result.Code = EnumCode._1;
                    result.Msg = "请求参数不能为空！";
                    return result;
                }
                var user = TjCommon.GetUser(client);
                // CustomerId is written back into the caller's request object from the resolved
                // user.
                data.CustomerId = user.CustomerId;
                bool isCache = true;
                string cachekey = $@"ToolWcfService_ZJCommonInfo_GetResCustomerClerkList_{user.CustomerEnCode}";//现由于后台维护，缓存要频闪才行
                if (isCache)
                {
                    var isExistCache = redisCache.GetCache<List<ResCustomerClerkModel>>(cachekey);
                    if (isExistCache.IsNotEmptyList())
                    {
                        // No match gives Code _1 with Data null; a match leaves Code as the
                        // constructor set it.
                        var clerk= isExistCache.FirstOrDefault(t => t.WechatId == data.UniqueId);
                        if(clerk.IsEmpty())
                        {
                            result.Code = EnumCode._1;
                            result.Msg = "用户非顾问!";
                        }
                        result.Data = clerk;
                        return result;
                    }
                }
                ClientCustomerClerkBLL bll = new ClientCustomerClerkBLL();
                //特别注意：实际逻辑是已关注的所有顾问小程序列表判断
                var list = GetResCustomerClerkList(null, client);
                if (list.IsNotEmptyList())
                {
                    if (isCache)
                    {
                        redisCache.WriteCache<List<ResCustomerClerkModel>>(list, cachekey, DateTime.Now.AddMinutes(LongDataExpireTime));

                    }
                    // The same WechatId match as on the cache path, applied to the freshly loaded
                    // list.
                    var clerk = list.FirstOrDefault(t => t.WechatId == data.UniqueId);//微信User_ID或unionid
                    if (clerk.IsEmpty())
                    {
                        result.Code = EnumCode._1;
                        result.Msg = "用户非顾问!";
                    }
                    result.Data = clerk;
                    
                }

            }
            catch (Exception ex)
            {
                // An empty list from GetResCustomerClerkList skips the block above, so the result
                // returns with no Data and no Code set here.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return result;
        }

    }
}
