/*
 * Builds the feature-channel menu a caller sees and serves a few cached lookups.
 * GetFunctionalModuleDataV3 loads a channel's modules and their functions from storage, caches
 * that unfiltered tree, and then filters it for the current client and rewrites each function's
 * link. GetStoreFunctionalModule reuses that filtered tree to pick one function by code, caching
 * it under a per-caller key. GetUniAppVersion and GetCommonConfigDetail are separate
 * cache-then-database reads. Methods that take a Client overwrite the shared client field when one
 * is passed, so later calls on the same instance use that client.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.DataBase.Repository;
using Learun.Loger;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Newtonsoft.Json;
using System;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Security;
using Client = TALBEREN.Application.ToolEntity.RequestHead<TALBEREN.Application.ToolEntity.ClientEntity>;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// Returns a channel's modules, each holding only the functions this caller may see, with
        /// link values completed for the front end. Any exception is caught and reported through
        /// result.Error rather than thrown.
        /// </summary>
        public ResEntity<ResFeatureChannel> GetFunctionalModuleDataV3(ReqEntryModel data, Client Client = null)
        {
            ResEntity<ResFeatureChannel> result = new ResEntity<ResFeatureChannel>().Create();
            // A passed Client replaces the instance's client field, which TjCommon.GetUser and
            // GetLinkSuffix then read.
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // SpecialCode is checked when present, otherwise ChannelKey, so the request fails
                // only when both are empty; the lookups below use ChannelKey alone.
                if ((data.SpecialCode.IsEmpty() ? data.ChannelKey : data.SpecialCode).IsEmpty())
                {
                    result.Code = EnumCode.Fail;
                    result.Msg = "功能待开发！";
                    return result;
                }
                ClientEntity clientInfo = TjCommon.GetUser(client);
                ResFeatureChannel model = new ResFeatureChannel();
                // The key holds only the customer code and channel, so every account of one
                // customer shares the entry; this is safe because the cached tree is unfiltered
                // and the per-caller filtering below runs on every call.
                string redisKey = "ToolWcfService_ZJCommonInfo_GetFunctionalModuleDataV3_FunctionalModules_:" + clientInfo?.CustomerEnCode + "_" + data.ChannelKey;
                ResFeatureChannel redisModel = redisCache.GetCache<ResFeatureChannel>(redisKey);
                if (redisModel.IsNotEmpty())
                {
                    model = redisModel;
                }
                else
                {
                    // Item1 is the channel's own config (name and code) and Item2 is its module
                    // list; either being empty ends the call with "功能待开发".
                    var searchModule = new StoreModuleConfigBLL().GetModuleListByCode(data.ChannelKey);
                    //是否有数据
                    if (searchModule.Item1.IsEmpty() || searchModule.Item2.IsEmpty())
                    {
                        result.Code = EnumCode.Fail;
                        result.Msg = "功能待开发！";
                        return result;
                    }
                    else
                    {
                        //模块List
                        if (!searchModule.Item2.IsNotEmptyList())
                        {
                            result.Code = EnumCode.Fail;
                            result.Msg = "功能待开发！";
                            return result;
                        }
                        var modelDataList = searchModule.Item2;
                        //频道名称
                        model.ChannelName = searchModule.Item1.ModuleName;
                        model.ChannelKey = searchModule.Item1.ModuleCode;
                        //过滤可以显示的模块等
                        model.ModuleModelDatas = modelDataList.OrderBy(n => n.SortCode).ToList();
                        //过滤显示的功能
                        IEnumerable<FunctionalModule> fmList = new StoreFunctionalConfigBLL().GetFunctionByModuleId(modelDataList.Select(n => n.ModuleConfigId).ToList());

                        foreach (var item in fmList)
                        {
                            // Each function is stamped with the channel key so it carries it after
                            // leaving this tree, for example when GetStoreFunctionalModule maps a
                            // single function.
                            item.ChannelKey = model.ChannelKey;
                        }
                        //找到每个模块对应的功能
                        foreach (var item in model.ModuleModelDatas)
                        {
                            // Functions are matched to modules by ModuleConfigId and sorted by
                            // SortCode; a module with no match gets an empty list and is dropped
                            // later by the count check.
                            item.FunctionalModules = fmList.Where(n => n.ModuleConfigId == item.ModuleConfigId).OrderBy(n => n.SortCode).ToList();
                        }
                        // The unfiltered tree lives 30 minutes, so configuration changes can take
                        // up to that long to appear.
                        redisCache.WriteCache(model, redisKey, DateTime.Now.AddMinutes(30));
                    }
                }
                //基础信息
                string ShopUrl = Config.GetValue("UserCenterUrl");
                string zjCenterUrl = Config.GetValue("ZJCenterUrl");
                bool isInnerOpen = Config.GetValue("InnerOpenMark").ToBool();
                string innerAccounts = Config.GetValue("InnerAccounts").ToString();
                var innerChannelKey = Config.GetValue("InnerOpen_ChannelKey").ToString();
                var innerFunctionalCode = Config.GetValue("InnerOpen_FunctionalCode").ToString();
                // The suffix is appended after "?" to every mode-2 link. An empty suffix throws,
                // and the catch block turns that into an error result.
                string cutLink = Common.StoreCommon.GetLinkSuffix(client);
                if (cutLink.Length == 0)
                {
                    throw new Exception("出错啦，请重试！");
                }
                if (model == null)
                {
                    result.Code = EnumCode.Fail;
                    result.Msg = "查无数据，请确认参数无误！";
                    return result;
                }
                // These are substring checks on raw config strings, not list lookups. If
                // InnerOpen_ChannelKey is "A,B", channel "A" matches, and an EnCode is accepted if
                // it appears anywhere in InnerAccounts. For a matching channel with InnerOpenMark
                // on, an account outside InnerAccounts receives success with an empty module list.
                if (innerChannelKey.Contains(model.ChannelKey))
                {
                    if (isInnerOpen)
                    {
                        //内外平台隔离
                        if (clientInfo.EnCode.IsEmpty() || !innerAccounts.Contains(clientInfo?.EnCode))   //不在账号的范围内无法显示
                        {
                            model.ModuleModelDatas = new List<ModuleModelData>();
                            result.Data = model;
                            result.Code = EnumCode.Success;
                            result.Msg = "获取成功！";
                            return result;
                        }
                    }
                }
                //频道数据处理
                List<ModuleModelData> newModuleModelDatas = new List<ModuleModelData>();
                // A new module list is built, and only modules keeping at least one function are
                // added to it.
                foreach (var modelItem in model.ModuleModelDatas)
                {
                    List<FunctionalModule> newFunctionalModules = new List<FunctionalModule>();
                    int newFunctionalModuleCounts = 0;
                    foreach (var functionalModule in modelItem.FunctionalModules)
                    {
                        //内外平台处理
                        if (isInnerOpen && functionalModule.FunctionalCode.IsNotEmpty() && innerFunctionalCode.Contains(functionalModule.FunctionalCode) && (clientInfo.EnCode.IsEmpty() || !innerAccounts.Contains(clientInfo.EnCode)))
                        {
                            continue;
                        }
                        //仅理财师可见的功能
                        if (functionalModule?.PlusMark == 1 && clientInfo?.PlusMark.ToInt() != 2)
                        {
                            continue;
                        }
                        //前端页面处理
                        if (functionalModule.EnabledMark == 1)
                        {
                            //事件驱动
                            if (functionalModule.FunctionalMode == 1)
                            {
                                //商城直接替换
                                if (functionalModule.ModuleCode == "MiniProShopUrl")
                                {
                                    functionalModule.FunctionalCode = "";
                                    //查询程序ID,必须前端页面跳转方式
                                    var appResult = GetCustomerAPPMainModel(new StoreBaseEntity() { 
                                        CustomerId=clientInfo.CustomerId
                                    });
                                    if (appResult!=null&&appResult.Code==EnumCode.Success)
                                    {
                                        functionalModule.FunctionalCode = appResult.Data?.UserName;
                                    }
                                }
                            }
                            else if (functionalModule.FunctionalMode == 2)
                            {
                                // A mode-2 function with no stored path has nothing to build a
                                // link from, so it is dropped.
                                if (functionalModule.FunctionalValue.IsEmpty())
                                {
                                    continue;
                                }
                                switch (functionalModule.ModuleCode)
                                {
                                    case "ShopGoldPriceLink":
                                        // Builds
                                        // wechatshopurl/EnCode/AppShow/ShopGoldPriceLink?suffix
                                        // entirely from config, ignoring the stored
                                        // FunctionalValue; a null client leaves the EnCode segment
                                        // empty.
                                        functionalModule.FunctionalValue = Config.GetValue("wechatshopurl")
                                             + "/" + (clientInfo == null ? null : clientInfo?.EnCode) + "/" + Config.GetValue("AppShow") + "/" + Config.GetValue("ShopGoldPriceLink") + "?" + cutLink;
                                        break;
                                    case "ShopSet":
                                        // AppProjectId 4 selects UserCenterUrl as the base, and
                                        // anything else selects ZJCenterUrl. With base B, EnCode
                                        // E1, value p and suffix s the result is B/E1/p?s.
                                        functionalModule.FunctionalValue = (functionalModule.AppProjectId == 4 ? ShopUrl : zjCenterUrl)
                                            + "/" + clientInfo?.EnCode + "/" + functionalModule.FunctionalValue + "?" + cutLink;
                                        break;
                                    case "CustomerServiceLink":
                                    // These two codes omit the account segment, giving B/p?s.
                                    case "1":
                                        functionalModule.FunctionalValue = (functionalModule.AppProjectId == 4 ? ShopUrl : zjCenterUrl)
                                     + "/" + functionalModule.FunctionalValue + "?" + cutLink;
                                        break;
                                    default:
                                        functionalModule.FunctionalValue = (functionalModule.AppProjectId == 4 ? ShopUrl : zjCenterUrl)
                                        + "/" + clientInfo?.EnCode + "/" + functionalModule.FunctionalValue + "?" + cutLink;

                                        break;
                                }
                            }
                            else if (functionalModule.FunctionalMode == 3)
                            {
                                //第三方页面
                                if (functionalModule.FunctionalCode == "UniGoldMarket")
                                {
                                    // The UniGoldMarket page receives the caller's account code as
                                    // an enCode query parameter.
                                    functionalModule.FunctionalValue = functionalModule.FunctionalValue + "?enCode=" + clientInfo?.EnCode;
                                }
                                else if (functionalModule.FunctionalCode == "GoldPriceManageImg")
                                {
                                    //查询为理财师自动开启
                                    ZJCommonInfo zk = new ZJCommonInfo(client);
                                    // 首先查询是否为理财师, 如果不是理财师，查询是否需要客户额管理权限
                                    var moni = zk.GetAccountGoldV2SetMark(new ReqAccountPLUSInfo()
                                    {
                                        CustomerId = clientInfo.CustomerId
                                    });
                                    if (moni.Code != EnumCode.Success || (moni.Data.IsNotEmpty() && moni.Data.ToBool() == false))
                                    {
                                        continue;
                                    }
                                }
                            }
                            newFunctionalModuleCounts++;
                            newFunctionalModules.Add(functionalModule);
                            // Reassigning the property inside the loop does not disturb the
                            // foreach, which still enumerates the original list. Once the loop
                            // ends the module holds only the kept functions.
                            modelItem.FunctionalModules = newFunctionalModules;
                        }

                    }
                    //剔除空数据的模块
                    if (newFunctionalModuleCounts != 0)
                    {
                        newModuleModelDatas.Add(modelItem);
                    }
                }
                model.ModuleModelDatas = newModuleModelDatas;

                //处理返回数据
                result.Data = model;
                result.Code = EnumCode.Success;
                result.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                // The error message carries the request as JSON, and the method name is passed
                // along with it.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }
        /// <summary>
        /// 获取应用内功能
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<StoreFunctionalModule> GetStoreFunctionalModule(ReqEntryModel data, Client Client = null)
        {
            // Looks up one function in a channel by FunctionalCode, as already filtered for this
            // caller, and returns it mapped into StoreFunctionalModule.
            ResEntity<StoreFunctionalModule> result = new ResEntity<StoreFunctionalModule>().Create();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                #region 参数
                // Both ChannelKey and FunctionalCode are required; either one missing ends the
                // call with Fail and null Data.
                if (data.ChannelKey.IsEmpty())
                {
                    result.Code = EnumCode.Fail;
                    result.Msg = "频道不能为空！";
                    result.Data = null;
                    return result;
                }
                if (data.FunctionalCode.IsEmpty())
                {
                    result.Code = EnumCode.Fail;
                    result.Msg = "功能Code不能为空！";
                    result.Data = null;
                    return result;
                }
                var clientInfo = TjCommon.GetUser(client);
                #endregion

                int isRedis = 1;
                //获取频道
                string redisKey = "ToolWcfService_AppCommon_FeatureChannel_" + data.ChannelKey + "_" + clientInfo?.CustomerId + "_" + clientInfo?.EnCode + "_" + clientInfo?.PlusMark;
                ResFeatureChannel model = new ResFeatureChannel();
                if (isRedis != 0)
                {
                    var redisModel = redisCache.GetCache<ResFeatureChannel>(redisKey);
                    // A cached tree with no modules is treated as a miss, so an empty channel
                    // triggers a rebuild on every call.
                    if (redisModel.IsNotEmpty() && redisModel.ModuleModelDatas.IsNotEmptyList())
                    {
                        model = redisModel;
                    }
                    else
                    {
                        // Only ChannelKey is forwarded, so this lookup never uses SpecialCode.
                        // Passing client keeps V3 on the same caller.
                        var commModel = GetFunctionalModuleDataV3(new ReqEntryModel()
                        {
                            ChannelKey = data.ChannelKey
                        }, client);
                        if (commModel.Code == EnumCode.Success && commModel.Data.IsNotEmpty())
                        {
                            model = commModel.Data;
                            // A result is cached only when V3 succeeded with data, so failures are
                            // retried on the next call.
                            redisCache.WriteCache(model, redisKey, DateTime.Now.AddMinutes((double)LongDataExpireTime));
                        }
                    }
                }
                else
                {
                    var commModel = GetFunctionalModuleDataV3(new ReqEntryModel()
                    {
                        ChannelKey = data.ChannelKey
                    }, client);
                    if (commModel.Code == EnumCode.Success && commModel.Data.IsNotEmpty())
                    {
                        model = commModel.Data;
                        redisCache.WriteCache(model, redisKey, DateTime.Now.AddMinutes((double)LongDataExpireTime));
                    }
                }
                StoreFunctionalModule lmodel = new StoreFunctionalModule();
                result.Data = null;
                // These defaults remain if no function matches, and the call still ends in Success
                // with null Data and "敬请期待".
                result.Msg = "敬请期待！";
                if (model.IsNotEmpty() && model.ModuleModelDatas.IsNotEmptyList())
                {
                    // Finds the first module, in module order, containing a function with the
                    // requested code, then that function within it. A duplicate code in a later
                    // module is never returned.
                    var tempFunctionModule = model.ModuleModelDatas?.Where(t => t.FunctionalModules.Where(a => a.FunctionalCode == data.FunctionalCode).Count() > 0).FirstOrDefault()?.FunctionalModules?.FirstOrDefault(t => t.FunctionalCode == data.FunctionalCode);
                    var returnModel = tempFunctionModule;
                    if (returnModel.IsNotEmpty())
                    {
                        // Copies the matched function into the response type, which keeps the
                        // cached tree from being handed out directly.
                        CommonMethod.Mapper(returnModel, ref lmodel);
                        result.Data = lmodel;
                        result.Msg = "获取成功！";
                    }
                }
                result.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 获取UniAPP版本号
        /// 每次获取缓存十分钟
        /// </summary>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResUniAPPVersionModel> GetUniAppVersion(ReqUniAPPVersion data, Client Client = null)
        {
            // Returns the enabled version record for an AppVersionCode, caching it ten minutes per
            // code.
            ResEntity<ResUniAPPVersionModel> result = new ResEntity<ResUniAPPVersionModel>().Create();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                #region 参数
                if (data.AppVersionCode.IsEmpty())
                {
                    result.Code = EnumCode.Fail;
                    result.Msg = "Code不能为空！";
                    result.Data = null;
                    return result;
                }
                TjCommon.GetUser(client);
                #endregion

                int isRedis = 1;
                //获取
                string redisKey = "ToolWcfService_ZJCommonInfo_GetUniAppVersion:" + data.AppVersionCode;
                if (isRedis != 0)
                {
                    var redisModel = redisCache.GetCache<ResUniAPPVersionModel>(redisKey);
                    if (redisModel.IsNotEmpty())
                    {
                        result.Data = redisModel;
                    }
                    else
                    {
                        // Only records with EnabledMark 1 are considered, and the first one
                        // returned by GetPageList is used if several match.
                        var dbModel = new CommonAppUniVersionBLL().GetPageList(null, new { AppVersionCode = data.AppVersionCode, EnabledMark = 1 }.ToJson()).FirstOrDefault();
                        if (dbModel == null)
                        {
                            // A missing record is not cached, so each request for an unmaintained
                            // code goes to the database.
                            result.Code = EnumCode.Fail;
                            result.Msg = "未进行版本维护！";
                            result.Data = null;
                            return result;
                        }
                        else
                        {
                            var method = new ResUniAPPVersionModel();
                            // The database entity is mapped into the response model, and that
                            // model is what gets cached.
                            CommonMethod.Mapper(dbModel, ref method);
                            result.Data = method;
                            redisCache.WriteCache(method, redisKey, DateTime.Now.AddMinutes(10));
                        }
                    }
                }
                // Success is set both for a cache hit and for a fresh database read.
                result.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }
        /// <summary>
        /// Returns the detail rows for a config code, cached two hours, or null on an empty code or
        /// any failure.
        /// </summary>
        public List<ResConfigDetailModel> GetCommonConfigDetail(String ConfigCode)
        {
            // Returns null rather than an empty list, so callers must handle null.
            if (ConfigCode.IsEmpty())
            {
                return null;
            }
            try
            {
                #region 获取
                var redisKey = "ToolWcfService_ZJDataInfo_GetCommonConfigDetail_" + ConfigCode;
                bool openRedis = true;
                if (openRedis)
                {
                    var redisModel = redisCache.GetCache<List<ResConfigDetailModel>>(redisKey);
                    // Any cached list is returned as-is; since only non-empty lists are written, a
                    // hit is never empty.
                    if (redisModel != null)
                    {
                        return redisModel;
                    }
                }
                var result = new StoreCommonConfigDetailBLL().GetWcfList(new { ConfigCode = ConfigCode }.ToJson()).ToList();
                // An empty result is returned but not cached, so codes without rows query the
                // database every time.
                if (result.IsNotEmptyList() && openRedis)
                {

                    redisCache.WriteCache(result, redisKey, DateTime.Now.AddHours(2));
                }
                #endregion
                return result;
            }
            catch (Exception ex)
            {

                // The exception is discarded, so callers cannot tell a failure from an empty
                // ConfigCode; both give null.
                return null;
            }
        }
    }
}
