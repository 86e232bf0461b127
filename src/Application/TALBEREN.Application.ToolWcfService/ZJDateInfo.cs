/*
 * Serves account details, gold and precious-metal price lists and store push messages, backed by a
 * remote WCF service client and a cache that all instances share. The constructor sets up the
 * shared cache and client when needed and can store the caller identity, which any method given a
 * non-null Client replaces for later calls on the same instance. Calls to the service are signed
 * with a time, device 34, version "1" and the caller's user id and token. Cache reads come before
 * service calls, and only successful results are written back. The message path sends either
 * straight to RabbitMQ, through a message service object or through the WCF PushAppMsg, chosen by
 * a call flag and the static PushMqMark.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using evrador_Client_References.ICyteVexCommonServiceReference;
using RabbitMQHelper = TALBEREN.Application.ToolService.WisdomStoreWcfService.RabbitMQHelper;
using WcfBaseEntity = evrador_Client_References.ICyteVexCommonServiceReference.WcfBaseEntity;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJCommonInfo
    {
        /// <summary>静态数据缓存</summary>
        public static Learun.Cache.Base.IStackCache redisCache;
        /// <summary>黄金WCF服务客户端对象</summary>
        public static evrador_Client_References.ICyteVexCommonServiceReference.ICommon dataService;
        /// <summary> 参数缓存  长期缓存</summary>
        public static int LongDataExpireTime;
        public static int StaticDataExpireTime;
        /// <summary>
        /// Static switch for every instance: when true, the ReqPushMsgModel overload of PushMqMsg
        /// routes messages to the message service even if the call passes MqMark false.
        /// </summary>
        public static bool PushMqMark;
        /// <summary>
        /// Per-instance queue helper, created on the first call to the ReqMqMsgModel overload of
        /// PushMqMsg and reused after that.
        /// </summary>
        public RabbitMQHelper rabbitMQ;
        /// <summary>
        /// Caller identity for this instance, used to sign service requests and to fill default
        /// message text; each method overwrites it only when it is given a non-null Client.
        /// </summary>
        RequestHead<ClientEntity> client;

        /// <summary>初始化</summary>
        /// <param name="Client">用户身份认证信息</param>
        public ZJCommonInfo(RequestHead<ClientEntity> Client = null)
        {
            //设置当前调用的用户身份认证信息
            if (Client != null)
                client = Client;
            // Static, so the cache is created by the first instance and reused by all later ones.
            if (redisCache == null)
            {
                //实例化缓存
                redisCache = Learun.Cache.Factory.CacheFactory.StackCaChe();
            }
            // A WCF client whose channel is Faulted cannot be used again, so a new one replaces
            // it; if the client is not an ICommunicationObject the check yields null and the
            // existing client is kept.
            if (dataService == null || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
            {
                //实例化黄金WCF服务客户端
                dataService = new evrador_Client_References.ICyteVexCommonServiceReference.CommonClient();
            }
        }
        #region 获得基础金价
        public ResEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqAccountPLUSInfo data, RequestHead<ClientEntity> Client = null)
        {
            #region 基础公共实体
            ResEntity<ResGetWinAccountPLUSInfo> codeEntity = new ResEntity<ResGetWinAccountPLUSInfo>().Create();
            if (Client != null)
                client = Client;
            #endregion
            try
            {
                ReqWinAccountPLUSInfo nd = new ReqWinAccountPLUSInfo();
                // Copies matching fields from the request model into the service request; with
                // null data the request keeps its defaults.
                if (data != null)
                    CommonMethod.Mapper(data, ref nd);
                //获取当前用户授权信息
                ClientEntity user = TALBEREN.Application.ToolWcfService.Common.TjCommon.GetUser(client);
                // The identity's own CustomerId and Token override whatever the request supplied,
                // but only when the identity check returned Sys_OK.
                if (client.Code == EnumCode.Sys_OK)
                {
                    nd.UserId = user?.CustomerId;
                    nd.OnlineMark = user?.Token;
                }

                // The cache key and the request both need a user id or an EnCode, so when both are
                // empty the method returns Logic_Unauthorized without calling the service.
                if (nd.UserId.IsEmpty() && nd.EnCode.IsEmpty())
                {
                    codeEntity.Data = null;
                    codeEntity.Code = EnumCode.Logic_Unauthorized;
                    codeEntity.Msg = "登录状态失效，请重新登录";
                    return codeEntity;
                }

                nd.Device = 34;
                nd.Time = TjCommon.Gettime("0", 6);
                nd.VerId = "1";
                // The signature covers time, device, user id, version and online mark, so all of
                // those must already be set before this line.
                nd.Sign = ValidateHelper.GetOutSign(nd.Time, nd.Device, nd.UserId, nd.VerId, nd.OnlineMark);
                // Keyed by UserId when it is not null, otherwise by EnCode; for example UserId
                // null and EnCode "A1" gives the suffix "A1".
                string cacheKey = "ToolWcfService_ZJCommonInfo_GetAccountPLUSInfo_" + (nd.UserId ?? nd.EnCode);
                bool IsCache = true;
                if (IsCache)//获取数据是否走缓存
                {
                    // A cache hit returns Sys_OK at once, skipping the service call.
                    ResGetWinAccountPLUSInfo cacheData = redisCache.GetCache<ResGetWinAccountPLUSInfo>(cacheKey);
                    if (cacheData != null)
                    {//有数据直接返回
                        codeEntity.Data = cacheData;
                        codeEntity.Code = EnumCode.Sys_OK;
                        codeEntity.Msg = "OK";
                        return codeEntity;
                    }
                }
                var baseEntity = dataService.GetAccountPLUSInfo(nd);
                codeEntity.Data = null;
                // Only a Sys_OK response is cached, for LongDataExpireTime minutes; on failure
                // Data stays null and the service's Code and Msg pass through.
                if (baseEntity.Code == Code.Sys_OK)
                {
                    #region  参数转换 
                    codeEntity.Data = baseEntity.Data;
                    #endregion
                    if (IsCache)
                    {
                        redisCache.WriteCache<ResGetWinAccountPLUSInfo>(codeEntity.Data, cacheKey, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }
                }
                codeEntity.Code = baseEntity.Code;
                codeEntity.Msg = baseEntity.Msg;

            }
            catch (Exception ex)
            {
                // The request serialized as JSON is attached to the error to help diagnose the
                // failed input.
                codeEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            #region 返回数据 
            return codeEntity;
            #endregion
        }

        public ResEntity<ResCustomerModel> GetAccountInfo(ReqAccountPLUSInfo data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResCustomerModel> ex = new ResEntity<ResCustomerModel>();
            if (Client != null)
                client = Client;
            // The cost time is set after the try/catch, so it is recorded on failure as well as on
            // success.
            System.Diagnostics.Stopwatch StopwatchResult = CommonHelper.TimerStart();
            try
            {
                // Reads straight from DataCenter by customer id and EnCode, with no cache, signing
                // or WCF call.
                var data2 = new DataCenter().GetAccountInfo(data.CustomerId, data.EnCode);
                ResCustomerModel resData = new ResCustomerModel();
                Learun.Util.Common.CommonMethod.Mapper(data2, ref resData);
                // EnCode is copied by hand because the response calls it CustomerEnCode, which the
                // name-based mapping does not match.
                resData.CustomerEnCode = data2.EnCode;
                ex.Data = resData;
                ex.Code = EnumCode.Sys_OK;
                ex.Msg = "获取成功！";
            }
            catch (Exception ex2)
            {
                ex.Error(new Exception(ex2.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            ex.Costtime = StopwatchResult.TimerEnd();
            return ex;
        }

        public ResValueEntity<bool> GetAccountGoldV2SetMark(ReqAccountPLUSInfo data, RequestHead<ClientEntity> Client = null)
        {
            ResValueEntity<bool> ex = new ResValueEntity<bool>();
            if (Client != null)
                client = Client;
            System.Diagnostics.Stopwatch StopwatchResult = CommonHelper.TimerStart();
            try
            {
                // Keyed by CustomerId, or by EnCode when CustomerId is empty.
                string cacheKey = "ToolWcfService_ZJDataInfo_GetAccountGoldV2SetMark_:" + (data.CustomerId.IsEmpty() ? data.EnCode : data.CustomerId);
                bool IsCache = true;
                if (IsCache)//获取数据是否走缓存
                {
                    // The flag is cached as the string "True" or "False", so a cached "False" is
                    // still a non-empty hit.
                    string cacheData = redisCache.GetCache<string>(cacheKey);
                    if (cacheData.IsNotEmpty())
                    {//有数据直接返回
                        ex.Data = cacheData.ToBool();
                        ex.Code = EnumCode.Sys_OK;
                        return ex;
                    }
                }
                var data2 = new DataCenter().GetAccountInfo(data.CustomerId, data.EnCode);
                // A mark of 1 is cached for 30 minutes and any other value for 10, so a store
                // without the setting is re-read sooner; for example, mark 0 is stored as "False"
                // for 10 minutes.
                if (data2.ShopGoldPriceV2SetMark == 1)
                {
                    if (IsCache)
                    {
                        redisCache.WriteCache(data2.ShopGoldPriceV2SetMark.ToBool().ToString(), cacheKey, DateTime.Now.AddMinutes(30));
                    }
                }
                else
                {

                    if (IsCache)
                    {
                        redisCache.WriteCache(data2.ShopGoldPriceV2SetMark.ToBool().ToString(), cacheKey, DateTime.Now.AddMinutes(10));
                    }
                }
                // Returns the same ToBool conversion that was stored in the cache.
                ex.Data = data2.ShopGoldPriceV2SetMark.ToBool();
                ex.Code = EnumCode.Sys_OK;
                ex.Msg = "获取成功！";
            }
            catch (Exception ex2)
            {
                ex.Error(new Exception(ex2.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            ex.Costtime = StopwatchResult.TimerEnd();
            return ex;
        }
        #endregion
        #region 获取智慧金价
        public ResListEntity<List<ResGetGoldPrice>> GetBaseGoldPrice(WcfBaseEntity data = null, RequestHead<ClientEntity> Client = null)
        {
            ResListEntity<List<ResGetGoldPrice>> codeEntity = new ResListEntity<List<ResGetGoldPrice>>();
            if (Client != null)
                client = Client;
            try
            {

                List<ResGetGoldPrice> lsResult = new List<ResGetGoldPrice>();
                ResGetGoldPrice resGetGoldPrice = new ResGetGoldPrice();
                // A single global key, so every caller shares the same cached price snapshot
                // regardless of identity.
                string cacheKey = "ToolWcfService_ZJCommonInfo_GoldPrice_3";
                ResBaseGoldPrice cacheData = redisCache.GetCache<ResBaseGoldPrice>(cacheKey);
                // On a hit, six price entries are built from the cached snapshot; Code, Msg and
                // RecordCount are not set on this path.
                if (cacheData.IsNotEmpty())
                {
                    #region 基础金价
                    #region 足金价
                    resGetGoldPrice = new ResGetGoldPrice
                    {
                        GoldName = "BaseAU",
                        Price = cacheData.BaseAU.HasValue ? double.Parse(Math.Round(cacheData.BaseAU.Value, 1, MidpointRounding.AwayFromZero).ToString()) : 0d,
                        DateTime = CommonMethod.DateToString(cacheData.UpTime.ToDate()),
                        Title = "足金料价",
                        SortCode = 1
                    };
                    lsResult.Add(resGetGoldPrice);
                    #endregion 

                    #region pt950价
                    decimal PT950Rate = Learun.Util.Config.GetValue("PT950Rate").ToDecimal();
                    // A configured rate of zero falls back to 0.955; for example BasePT 400 ×
                    // 0.955 gives 382.0.
                    decimal pt950Rate = PT950Rate == decimal.Zero ? 0.955M : PT950Rate;
                    resGetGoldPrice = new ResGetGoldPrice
                    {
                        GoldName = "BasePT",
                        Price = cacheData.BasePT.HasValue ? double.Parse(Math.Round(cacheData.BasePT.Value * pt950Rate, 1, MidpointRounding.AwayFromZero).ToString()) : 0d,
                        DateTime = CommonMethod.DateToString(cacheData.UpTime.ToDate()),
                        Title = "Pt950料价",
                        SortCode = 4
                    };
                    lsResult.Add(resGetGoldPrice);
                    #endregion

                    #region pt999价
                    // Pt999 uses the raw platinum base price without a rate, under sort code 3.
                    resGetGoldPrice = new ResGetGoldPrice
                    {
                        GoldName = "BasePT999",
                        Price = cacheData.BasePT.HasValue ? double.Parse(Math.Round(cacheData.BasePT.Value, 1, MidpointRounding.AwayFromZero).ToString()) : 0d,
                        DateTime = CommonMethod.DateToString(cacheData.UpTime.ToDate()),
                        Title = "Pt料价",
                        SortCode = 3
                    };
                    lsResult.Add(resGetGoldPrice);
                    #endregion

                    #region 黄金AU750
                    // Falls back to 0.755 only when the setting is null, so unlike the PT950 rate
                    // a configured zero is kept; for example BaseAU 500 × 0.755 gives 377.5.
                    decimal rate = Learun.Util.Config.GetValue("AU750Rate") == null ? 0.755M : Learun.Util.Config.GetValue("AU750Rate").ToDecimal();
                    resGetGoldPrice = new ResGetGoldPrice
                    {
                        GoldName = "AU750",
                        Price = cacheData.BaseAU.HasValue ? double.Parse(Math.Round(cacheData.BaseAU.Value * rate, 1, MidpointRounding.AwayFromZero).ToString()) : 0d,
                        DateTime = CommonMethod.DateToString(cacheData.UpTime.ToDate()),
                        Title = "K金料价",
                        SortCode = 2
                    };
                    lsResult.Add(resGetGoldPrice);
                    #endregion

                    #region 银料价
                    // Silver is the only price rounded to two decimals.
                    resGetGoldPrice = new ResGetGoldPrice
                    {
                        GoldName = "BaseAG",
                        Price = cacheData.BaseAG.HasValue ? double.Parse(Math.Round(cacheData.BaseAG.Value, 2, MidpointRounding.AwayFromZero).ToString()) : 0d,
                        DateTime = CommonMethod.DateToString(cacheData.UpTime.ToDate()),
                        Title = "银料价",
                        SortCode = 5
                    };
                    lsResult.Add(resGetGoldPrice);
                    #endregion

                    #region 钯金料价
                    resGetGoldPrice = new ResGetGoldPrice
                    {
                        GoldName = "BasePD",
                        Price = cacheData.BasePD.HasValue ? double.Parse(Math.Round(cacheData.BasePD.Value, 1, MidpointRounding.AwayFromZero).ToString()) : 0d,
                        DateTime = CommonMethod.DateToString(cacheData.UpTime.ToDate()),
                        Title = "钯金料价",
                        SortCode = 6
                    };
                    lsResult.Add(resGetGoldPrice);
                    #endregion
                    #endregion
                    // Entries are added in the order 1, 4, 3, 2, 5, 6 and not sorted; SortCode
                    // carries the display order for the consumer.
                    codeEntity.Data = lsResult;
                    return codeEntity;
                }
                //组装参数
                WcfBaseEntity nd = new WcfBaseEntity();
                // A supplied request replaces the new one entirely, but its identity and signature
                // fields are then overwritten below.
                if (data != null)
                    nd = data;
                //获取当前用户授权信息
                ClientEntity user = TALBEREN.Application.ToolWcfService.Common.TjCommon.GetUser(client);
                nd.UserId = user.CustomerId;
                nd.Device = 34;
                nd.OnlineMark = user.Token;
                nd.Time = TjCommon.Gettime("0", 6);
                nd.VerId = "1";
                nd.Sign = ValidateHelper.GetOutSign(nd.Time, nd.Device, nd.UserId, nd.VerId, nd.OnlineMark);
                // On a cache miss the remote service supplies the prices; this path does not write
                // them back to the cache.
                var baseEntity = dataService.GetBaseGoldPrice(nd);
                codeEntity.Data = null;
                if (baseEntity.Code == Code.Sys_OK)
                {
                    #region  参数转换 
                    foreach (var item in baseEntity.Data.ToList())
                    {
                        resGetGoldPrice = new ResGetGoldPrice();
                        CommonMethod.Mapper(item, ref resGetGoldPrice);
                        // Maps each metal name to the same sort codes the cache path uses; for
                        // example "BasePT999" gets 3, and any unknown name gets 7.
                        switch (item.GoldName)
                        {
                            case "BaseAU":
                                resGetGoldPrice.SortCode = 1;
                                break;
                            case "AU750":
                                resGetGoldPrice.SortCode = 2;
                                break;
                            case "BasePT999":
                                resGetGoldPrice.SortCode = 3;
                                break;
                            case "BasePT":
                                resGetGoldPrice.SortCode = 4;
                                break;
                            case "BaseAG":
                                resGetGoldPrice.SortCode = 5;
                                break;
                            case "BasePD":
                                resGetGoldPrice.SortCode = 6;
                                break;
                            default:
                                resGetGoldPrice.SortCode = 7;
                                break;
                        }
                        lsResult.Add(resGetGoldPrice);
                    }
                    codeEntity.Data = lsResult;
                    // RecordCount is filled only on this service path.
                    codeEntity.RecordCount = lsResult.Count();
                    #endregion
                }
                codeEntity.Code = baseEntity.Code;
                codeEntity.Msg = baseEntity.Msg;

            }
            catch (Exception ex)
            {
                codeEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            #region 返回数据 
            return codeEntity;
            #endregion
        }
        #endregion

        #region 推送消息
        #region wcf推送消息
        public ResValueEntity<string> PushAppMsg(ReqPushMsgModel data, RequestHead<ClientEntity> Client = null)
        {

            ResValueEntity<string> codeEntity = new ResValueEntity<string>().Create();
            if (Client != null)
                client = Client;
            try
            {

                #region  参数转换
                ReqPushAppMsg nd = new ReqPushAppMsg();
                if (data != null)
                    CommonMethod.Mapper(data, ref nd);
                //获取当前用户授权信息
                ClientEntity user = TALBEREN.Application.ToolWcfService.Common.TjCommon.GetUser(client);
                // A user id or token given in the request takes precedence over the caller
                // identity.
                nd.UserId = data.UserId ?? user.CustomerId;
                nd.Device = 34;
                nd.OnlineMark = data.Token ?? user?.Token;
                nd.Time = TjCommon.Gettime("0", 6);
                nd.VerId = "1";
                nd.Sign = ValidateHelper.GetOutSign(nd.Time, nd.Device, nd.UserId, nd.VerId, nd.OnlineMark);
                // An empty message gets a default text naming the caller's Nickname, so the
                // identity must carry Data here.
                if (nd.Msg.IsEmpty())
                {
                    nd.Msg = "您的智慧金店（ID：" + client.Data.Nickname + "）有客户正在浏览，请提醒门店店员做好下单引导和客户跟进工作哦！";
                }
                var baseEntity = dataService.PushAppMsg(nd);
                // On failure only Msg is copied, so Code keeps the value set at creation.
                if (baseEntity.Code == Code.Sys_OK)
                {
                    codeEntity.Code = EnumCode.Sys_OK;
                    codeEntity.Msg = "推送成功";
                }
                else
                {
                    codeEntity.Msg = baseEntity.Msg;
                }
                Utils.WriteLog("end\t\t " + MethodBase.GetCurrentMethod().Name + " ", false);
                #endregion
            }
            catch (Exception ex)
            {
                codeEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            #region 返回数据 
            return codeEntity;
            #endregion
        }
        #endregion

        #region 推送mq
        /// <summary>
        /// 推送消息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <param name="MqMark">true mq ，false wcf</param>
        /// <returns></returns>
        public ResEntity PushMqMsg(ReqPushMsgModel data, RequestHead<ClientEntity> Client = null, bool MqMark = false)
        {
            ResEntity codeEntity = new ResEntity();
            if (Client != null)
                client = Client;
            try
            {
                // Three routes: MqMark true publishes straight to RabbitMQ; only PushMqMark true
                // hands the message to the message service; both false call PushAppMsg, whose
                // result is discarded, so the returned entity reports only exceptions thrown here.
                if (PushMqMark || MqMark)
                {
                    if (MqMark)
                    {
                        // The recipient is the request's UserId or else the caller's CustomerId,
                        // and the extension JSON carries OrderId as customerCode and the caller id
                        // as employeeCode.
                        ReqMqMsgModel nd = new ReqMqMsgModel
                        {
                            IsGroup = false,
                            SendId = "",
                            ToId = data.UserId ?? client.Data.CustomerId,
                            MsgTitle = "营销消息",
                            MsgCategory = "营销消息",
                            MsgContent = data.Msg.IsNotEmpty() ? data.Msg : "您的智慧金店（ID：" + client.Data.Nickname + "）有客户正在浏览，请提醒门店店员做好下单引导和客户跟进工作哦！",
                            ExtensionJson = new { MsgType = "MarketingMessage", SystemSubType = "2", SubTypeTitle = "营销消息", JsonData = new { customerCode = data.OrderId, employeeCode = client.Data.CustomerId } }.ToJson(),
                        };
                        // Calls the ReqMqMsgModel overload below, which publishes in the
                        // background.
                        PushMqMsg(nd);
                    }
                    else
                    {
                        // The message service object is built from the same caller identity that
                        // is passed again to PutMsgModel.
                        MsgServiceInfo msgServiceInfo = new MsgServiceInfo(client);
                        ReqMqMsgModel nd = new ReqMqMsgModel
                        {
                            IsGroup = false,
                            SendId = "",
                            ToId = data.UserId ?? client.Data.CustomerId,
                            MsgTitle = "营销消息",
                            MsgCategory = "营销消息",
                            MsgContent = data.Msg.IsNotEmpty() ? data.Msg : "您的智慧金店（ID：" + client.Data.Nickname + "）有客户正在浏览，请提醒门店店员做好下单引导和客户跟进工作哦！",
                            ExtensionJson = new { MsgType = "MarketingMessage", SystemSubType = "2", SubTypeTitle = "营销消息", JsonData = new { customerCode = data.OrderId, employeeCode = client.Data.CustomerId } }.ToJson(),
                        };
                        msgServiceInfo.PutMsgModel(nd, client);
                    }
                }
                else
                    PushAppMsg(data, client);

            }
            catch (Exception ex)
            {
                codeEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            #region 返回数据 
            return codeEntity;
            #endregion
        }

        /// <summary>
        /// Publishes the serialized model to RabbitMQ on the thread pool and returns at once.
        /// Because Task.Run only schedules the work, exceptions raised inside ProduceMessage do not
        /// reach this catch, which covers only creating the helper and scheduling the task.
        /// </summary>
        public void PushMqMsg(ReqMqMsgModel data, RequestHead<ClientEntity> Client = null)
        {
            try
            {


                if (rabbitMQ == null)
                {
                    rabbitMQ = new RabbitMQHelper();
                }
                System.Threading.Tasks.Task.Run(() =>
                {
                    rabbitMQ.ProduceMessage(data.ToJson());

                });
            }
            catch (Exception ex)
            {
                // Failures are logged with the payload JSON and are not rethrown, so callers get
                // no signal of them.
                Utils.Info(MethodBase.GetCurrentMethod().Name, ";ErrData:" + data.ToJson() + ";ErrMsg:" + ex.Message);
            }

            #endregion
        }
        #endregion
    }
}
