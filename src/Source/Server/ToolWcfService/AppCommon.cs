/*
 * Serves the client app's common endpoints: a token check, channel and function-module menus, app
 * version lookups, popup and general configuration entries, message categories, message lists,
 * unread counts and read-status updates, and one system text. Every App endpoint starts by
 * verifying the request token into the instance field client and returns early when the resulting
 * code is rejected. Some endpoints stop only on EnumCode.Token已过期; others stop on any code other
 * than EnumCode.请求成功. The work then runs inside try/catch, and most endpoints stamp Costtime from
 * a Stopwatch. The static redisCache is shared by all instances and stores menus and configuration
 * under keys built from the method name plus customer or request values. Module menus come from
 * the remote GetFunctionalModuleDataV3 call, the functionalmodule.json file or database
 * configuration tables, and their links are rewritten per user.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 名 称：客户端对接公共方法
    /// 2023.3.18 用户中心对接
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class AppCommon : IAppCommon
    {
        /// <summary>
        /// 缓存
        /// </summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary>
        /// 长期静态数据过期时间(小时)
        /// </summary>
        public static int StaticDataExpireTime = Learun.Util.Extensions.ToIntOrNull(Config.GetValue("StaticDataExpireTime")) ?? 5;

        /// <summary>
        /// Holds the verification result, with its code and user data, for the current call. Every
        /// App method except GetStoreFunctionalModule overwrites it with Verification2's result.
        /// GetStoreFunctionalModule reuses a value already set on this instance and calls
        /// Verification only when the field is still null.
        /// </summary>
        RequestHead<ClientEntity> client;

        #region Http请求
        /// <summary>
        /// 重载
        /// </summary>
        public void DoWork()
        {
        }
        #endregion

        #region App接口

        /// <summary>
        /// 检查当前Token状态
        /// </summary>
        /// <returns></returns>
        public ResValueEntity<bool> CheckTokenStatus()
        {
            // Data starts false, so every early exit reports the token as not valid.
            var response = new ResValueEntity<bool>().Create();
            Stopwatch timer = CommonHelper.TimerStart();
            // Verification2 reads and checks the caller's token. Only an exact EnumCode.请求成功
            // counts as valid here, so any other code makes the method return false.
            client = new VerificationHelp().Verification2();
            response.Data = false;
            if (client.Code != EnumCode.请求成功)
            {
                CommonHelper.TimerEnd(timer);
                // response.Error copies the failure code and message from the verification result
                // into the response. Data is then reset to false in case Error changed it.
                response.Error(client);
                response.Data = false;
                return response;
            }

            try
            {
                // Reaching this point means verification succeeded, so the method only needs to
                // fill in the constant success values.
                response.Data = true;
                response.Code = EnumCode.请求成功;
                response.Msg = "验证通过！";
            }
            catch (Exception ex)
            {
                response.Code = EnumCode.请求异常;
                response.Msg = CommonMethod.GetException(ex);
            }
            return response;
        }

        /// <summary>
        /// 天字第一号功能模块
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResCutoutMainMdel> GetCutoutMainMdel(ReqEntryModel data)
        {
            // Builds the "cutout" entry menu for one channel from the CutoutEntryData section of
            // functionalmodule.json and turns type-2 entries into full links for the current user.
            var response = new ResEntity<ResCutoutMainMdel>().Create();
            Stopwatch timer = CommonHelper.TimerStart();
            client = new VerificationHelp().Verification2();
            // Only an expired token stops the request. Other failure codes fall through with
            // client.Data possibly null, which is why user is read with null-conditional operators
            // below.
            if (client.Code == EnumCode.Token已过期) { CommonHelper.TimerEnd(timer); response.Error(client); return response; }

            try
            {
                var user = client.Data;
                var dataList = new List<ResCutoutMainMdel>();
                var ckey = "";
                bool isUseCache = false;
                // The key is built from the running method's name, read from stack frame 0, plus
                // the customer id. With no user, the key ends in an empty suffix.
                ckey = $"ToolWcfService_AppCommon_{new StackTrace().GetFrame(0).GetMethod().Name}_{user?.CustomerId}";

                // isUseCache is false here, so the cache is neither read nor written. The list is
                // loaded from the JSON file on every call.
                if (isUseCache)
                {
                    var cacheData = redisCache.GetCache<List<ResCutoutMainMdel>>(ckey);
                    if (cacheData != null)
                    {
                        dataList = cacheData;
                    }
                }
                if (dataList.Count() == 0)
                {
                    // Maps the virtual path through HttpContext.Current, so the call needs an HTTP
                    // context. A missing file throws and is reported through the catch below.
                    using (StreamReader file = File.OpenText(HttpContext.Current.Server.MapPath(@"~/XmlConfig/functionalmodule.json") ?? ""))
                    {
                        // The root of the file must be a JSON object. Its CutoutEntryData property
                        // is deserialized into the list of channels.
                        dataList = ((JObject)JToken.ReadFrom(new JsonTextReader(file)))["CutoutEntryData"].ToObject<List<ResCutoutMainMdel>>();
                        if (isUseCache)
                            redisCache.WriteCache(dataList, ckey, DateTime.Now.AddMinutes(10));
                    }
                }

                // When ChannelKey is empty, this empty entity is returned with the success code
                // and no links are built.
                var entity = new ResCutoutMainMdel();
                if (dataList != null && dataList.Count() > 0)
                {
                    if (!data.ChannelKey.IsEmpty())
                    {
                        var appUrl = Config.GetValue("UserCenterUrl");
                        var zjCenterUrl = Config.GetValue("ZJCenterUrl");
                        // The link suffix is appended to every built URL as a query string. An
                        // empty suffix aborts the whole request: the exception is caught below and
                        // the response gets EnumCode.请求异常.
                        var linkEncry = Common.StoreCommon.GetLinkSuffix(client);
                        if (linkEncry.Length == 0)
                            throw new Exception("出错啦，请重试！");
                        // Matches the channel by exact, case-sensitive string equality and takes
                        // the first hit.
                        entity = dataList.Where(t => t.ChannelKey == data.ChannelKey).FirstOrDefault();
                        if (entity == null)
                        {
                            response.Code = EnumCode.请求错误;
                            response.Msg = "查无数据，请确认参数无误！";
                            return response;
                        }
                        foreach (var item in entity.CutoutEntryDetails)
                        {
                            // Only entries with EntryType 2 carry relative link values. All other
                            // entry types are returned untouched.
                            if (item.EntryType == 2)
                            {
                                // An entry with PlusMark 1 that points at project 4 cannot be
                                // opened without a logged-in user, so its value is blanked rather
                                // than turned into a link.
                                if (item != null && item.PlusMark == 1 && item.AppProjectId == 4 && user == null)
                                {
                                    item.EntryValue = "";
                                    continue;
                                }
                                if (!item.EntryValue.IsEmpty())
                                {
                                    item.EntryValue = (item.AppProjectId == 4 ? appUrl : zjCenterUrl) + "/" + user?.EnCode + "/" + item.EntryValue + "?" + linkEncry;
                                }
                            }
                        }
                    }
                }

                response.Data = entity;
                response.Code = EnumCode.请求成功; response.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                response.Code = EnumCode.请求异常;
                response.Msg = CommonMethod.GetException(ex);
            }
            return response;
        }

        /// <summary>
        /// 新版功能模块
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResFeatureChannel> GetFunctionalModuleData(ReqEntryModel data)
        {
            // Returns one channel's module menu, filtered and given full links for the current
            // user. The remote V3 source is tried first; the local JSON file is the fallback.
            var response = new ResEntity<ResFeatureChannel>().Create();
            client = new VerificationHelp().Verification2();
            // The token check runs before the timer starts, so this early return carries no
            // Costtime.
            if (client.Code == EnumCode.Token已过期) { response.Error(client); return response; }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                //20240905 替换为 登录调用(废弃该接口) + 直接模块调用(GetStoreFunctionalModel等接口下)
                var aa = new ZJCommonInfo(client).GetFunctionalModuleDataV3(data, client);
                if (aa.Code == EnumCode.请求成功)
                {
                    aa.Costtime = timer.TimerEnd();
                    return aa;
                }
                
                var user = TjCommon.GetUser(client);
                List<ResFeatureChannel> dataList = new List<ResFeatureChannel>();
                var ckey = "";
                // Caching is on for this path. Each customer has a separate ten-minute copy of the
                // raw FunctionalModuleData list.
                bool isUseCache = true;
                ckey = $"ToolWcfService_AppCommon_{new StackTrace().GetFrame(0).GetMethod().Name}_{user?.CustomerId}";
                if (isUseCache)
                {
                    var cacheData = redisCache.GetCache<List<ResFeatureChannel>>(ckey);
                    if (cacheData != null)
                    {
                        dataList = cacheData;
                    }
                }
                // On a cache miss, the read is repeated under a lock on the interned customer id.
                // string.Intern returns one shared instance for equal strings, so concurrent
                // requests for the same customer in this process wait for each other and only the
                // first one reads the file.
                if (dataList.Count() == 0)
                {
                    var cusKey = user.CustomerId;
                    lock (string.Intern(cusKey))
                    {
                        var cacheData = redisCache.GetCache<List<ResFeatureChannel>>(ckey);
                        // The second check treats an empty cached list as a miss, whereas the
                        // first check accepted any non-null value.
                        if (cacheData.IsNotEmptyList())
                        {
                            dataList = cacheData;
                        }
                        else
                        {
                            using (StreamReader file = File.OpenText(HttpContext.Current.Server.MapPath(@"~/XmlConfig/functionalmodule.json") ?? ""))
                            {
                                // Reads the FunctionalModuleData section of the same JSON file.
                                // The list is cached before any per-user filtering, so the cached
                                // copy holds the unfiltered configuration.
                                dataList = ((JObject)JToken.ReadFrom(new JsonTextReader(file)))["FunctionalModuleData"].ToObject<List<ResFeatureChannel>>();

                                if (isUseCache)
                                    redisCache.WriteCache(dataList, ckey, DateTime.Now.AddMinutes(10));
                            }
                        }
                    }
                }

                var Key20190517 = Config.GetValue("Key20190517");//公众号获取openid Key
                var appUrl = Config.GetValue("UserCenterUrl");
                var zjCenterUrl = Config.GetValue("ZJCenterUrl");
                // InnerOpenMark switches the restricted-channel rules on. The three other values
                // are plain strings tested with string.Contains, so a key matches if it appears
                // anywhere inside them. For example, "CH1,CH2" contains "CH1" and also "H1".
                var innerOpenMark = (Config.GetValue("InnerOpenMark").ToBool());
                string InnerAccounts = Config.GetValue("InnerAccounts");
                string InnerOpen_ChannelKey = Config.GetValue("InnerOpen_ChannelKey");
                string InnerOpen_FunctionalCode = Config.GetValue("InnerOpen_FunctionalCode");
                var linkEncry = Common.StoreCommon.GetLinkSuffix(client);
                // As in the cutout menu, an empty link suffix aborts the request, and the catch
                // below reports it.
                if (linkEncry.Length == 0)
                    throw new Exception("出错啦，请重试！");
                var entity = new ResFeatureChannel();
                if (dataList != null && dataList.Count() > 0)
                {
                    if ((!data.ChannelKey.IsEmpty() || !data.SpecialCode.IsEmpty()))
                    {
                        // SpecialCode takes precedence: with ChannelKey "A" and SpecialCode "B",
                        // channel "B" is looked up. ChannelKey is used only when SpecialCode is
                        // empty.
                        string myChannelKey = data.SpecialCode.IsEmpty() ? data.ChannelKey : data.SpecialCode;
                        entity = dataList.Where(t => t.ChannelKey == myChannelKey).FirstOrDefault();
                        if (entity == null)
                        {
                            response.Code = EnumCode.请求错误;
                            response.Msg = "查无数据，请确认参数无误！";
                            return response;
                        }
                        //内购渠道相关处理
                        if (InnerOpen_ChannelKey.Contains(entity.ChannelKey) && innerOpenMark)
                        {
                            //屏蔽此渠道相关
                            if (user.EnCode.IsEmpty() || !InnerAccounts.Contains(user?.EnCode))
                            {
                                entity.ModuleModelDatas = new List<ModuleModelData>();
                                response.Data = entity;
                                response.Costtime = timer.TimerEnd();
                                response.Code = EnumCode.请求成功; response.Msg = "获取成功！";
                                return response;
                            }
                        }

                        // Modules whose FunctionalMode is not 2 are copied through unchanged.
                        // Mode-2 modules have their function list filtered and rewritten, and they
                        // are dropped when no function survives.
                        List<ModuleModelData> mdata = new List<ModuleModelData>();
                        foreach (var item in entity.ModuleModelDatas)
                        {
                            if (item.FunctionalMode == 2)
                            {
                                List<FunctionalModule> flist = new List<FunctionalModule>();
                                int fcount = 0;
                                foreach (var i in item.FunctionalModules)
                                {
                                    //内购渠道相关处理
                                    if (innerOpenMark && i.FunctionalCode.IsNotEmpty() && InnerOpen_FunctionalCode.Contains(i.FunctionalCode) && (user.EnCode.IsEmpty() || !InnerAccounts.Contains(user.EnCode)))//屏蔽此功能相关
                                        continue;

                                    // Functions marked PlusMark 1 are kept only for a user whose
                                    // PlusMark is 2. When there is no user, they are always
                                    // skipped.
                                    if (i != null && i.PlusMark == 1 && (user == null || user.PlusMark != 2))
                                        continue;
                                    // Functions whose EnabledMark is not 1 are never added to the
                                    // kept list.
                                    if (i.EnabledMark == 1)
                                    {
                                        if (i.FunctionalMode == 2)
                                        {
                                            // A mode-2 function without a value has no target to
                                            // link to, so it is dropped.
                                            if (i.FunctionalValue.IsEmpty())
                                                continue;

                                            // The function's ModuleCode decides the link shape.
                                            // ShopGoldPriceLink builds its link entirely from
                                            // config keys. CustomerServiceLink and "1" use
                                            // base/value?suffix with no EnCode. Every other code,
                                            // including ShopSet, uses base/EnCode/value?suffix.
                                            switch (i.ModuleCode)
                                            {
                                                case "ShopGoldPriceLink":
                                                    {
                                                        // Ignores the stored value and builds
                                                        // wechatshopurl/EnCode/AppShow/ShopGoldPriceLink?suffix
                                                        // from configuration.
                                                        i.FunctionalValue = $"{Config.GetValue("wechatshopurl")}/{(user != null ? user.EnCode : null)}/{Config.GetValue("AppShow")}/{Config.GetValue("ShopGoldPriceLink")}?{linkEncry}";//应用
                                                        break;
                                                    }
                                                case "CustomerServiceLink":
                                                case "1":
                                                    {
                                                        // Base selection is the same as the default branch
                                                        // (project 4 uses UserCenterUrl), but the user's
                                                        // EnCode segment is left out.
                                                        i.FunctionalValue = $"{(i.AppProjectId == 4 ? appUrl : zjCenterUrl)}/{i.FunctionalValue}?{linkEncry}";
                                                        break;
                                                    }
                                                case "ShopSet":
                                                default:
                                                    {
                                                        i.FunctionalValue = (i.AppProjectId == 4 ? appUrl : zjCenterUrl) + "/" + user?.EnCode + "/" + i.FunctionalValue + "?" + linkEncry;
                                                        break;
                                                    }
                                            }
                                        }
                                        // Mode-3 functions are handled separately from the mode-2
                                        // switch. Both checks read FunctionalMode from the
                                        // function itself, not from its module.
                                        if (i.FunctionalMode == 3)
                                        {
                                            if (i.FunctionalCode == "UniGoldMarket")
                                            {
                                                // Appends the user's EnCode as a query parameter.
                                                // This assumes the configured value carries no query
                                                // string of its own.
                                                i.FunctionalValue += $"?enCode={user?.EnCode}";
                                            }
                                            if (i.FunctionalCode == "GoldPriceManageImg")
                                            {
                                                // GoldPriceManageImg is kept only when this remote
                                                // lookup succeeds and returns a non-empty value that
                                                // converts to false. A failed call, an empty value
                                                // or a true value hides the function.
                                                var goldSetMark = new ZJCommonInfo(client).GetAccountGoldV2SetMark(new ReqAccountPLUSInfo() { CustomerId = user.CustomerId }, null);
                                                if (goldSetMark.Code != EnumCode.请求成功 || !goldSetMark.Data.IsNotEmpty() || goldSetMark.Data.ToBool())
                                                    continue;
                                            }
                                        }

                                        fcount++;
                                        flist.Add(i);
                                        // Reassigning the module's list on each kept function
                                        // means that, after the loop, it holds only the kept
                                        // functions. When none are kept, the original list stays,
                                        // but the fcount check below drops the module anyway.
                                        item.FunctionalModules = flist;
                                    }
                                }
                                if (fcount == 0)
                                    continue;
                            }

                            mdata.Add(item);
                        }
                        entity.ModuleModelDatas = mdata;
                    }
                }
                // When neither ChannelKey nor SpecialCode is given, an empty ResFeatureChannel is
                // returned with the success code.
                response.Data = entity;
                response.Code = EnumCode.请求成功; response.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                response.Error(ex, "");
                // Error fills the code and details from the exception, and the message is then
                // replaced with a fixed text for the client.
                response.Msg = "获取数据失败！";
            }
            // Costtime is set on both the normal and the error path. The early returns above set
            // their own Costtime or have none.
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 新版功能模块[暂时废弃]
        /// 20240905 暂时废弃
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResFeatureChannel> GetFunctionalModuleData1(ReqEntryModel data)
        {
            // Builds the same channel-to-module-to-function tree as GetFunctionalModuleData, but
            // from database configuration tables instead of the JSON file. It applies a smaller
            // set of filters.
            var response = new ResEntity<ResFeatureChannel>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.Token已过期) { response.Error(client); return response; }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                List<ResFeatureChannel> dataList = new List<ResFeatureChannel>();

                var ckey = "";
                // With isUseCache false, the tree is rebuilt from the database on every call. The
                // unused branch would expire after LongDataExpireTime minutes.
                bool isUseCache = false;
                ckey = $"ToolWcfService_AppCommon_{new StackTrace().GetFrame(0).GetMethod().Name}_{user?.CustomerId}";
                if (isUseCache)
                {
                    var cacheData = redisCache.GetCache<List<ResFeatureChannel>>(ckey);
                    if (cacheData != null)
                    {
                        dataList = cacheData;
                    }
                }

                if (dataList.Count() == 0)
                {
                    // Channels come from common config details selected by the Prefix value. Each
                    // ConfigCode becomes a channel key and each ConfigName its display name.
                    var ConfigData = new StoreCommonConfigDetailBLL().GetWcfList(new { Prefix = "ZHYD" }.ToJson());
                    // Modules and functions for all channels are fetched in one query each, using
                    // the channel codes joined with commas, for example "C1,C2". They are then
                    // grouped in memory instead of being queried per channel.
                    var ModuleConfigData = new StoreModuleConfigBLL().GetWcfList(new { ModuleCodes = string.Join(",", ConfigData.Select(t => t.ConfigCode)) }.ToJson());
                    var FunctionalData = new StoreFunctionalConfigBLL().GetWcfList(new { ModuleCodes = string.Join(",", ConfigData.Select(t => t.ConfigCode)) }.ToJson());
                    foreach (var resConfig in ConfigData)
                    {
                        var deatist = new ResFeatureChannel();
                        deatist.ChannelKey = resConfig.ConfigCode; deatist.ChannelName = resConfig.ConfigName;
                        // A module belongs to a channel when its ParentId equals the channel's
                        // ConfigCode.
                        var ModuleConfigthere = ModuleConfigData.Where(t => t.ParentId == resConfig.ConfigCode);
                        var mdata = new List<ModuleModelData>();
                        foreach (var item in ModuleConfigthere)
                        {
                            var moduleData = new ModuleModelData();
                            // Mapper copies matching properties from the module config row into
                            // the ModuleModelData instance passed by ref.
                            CommonMethod.Mapper(item, ref moduleData);
                            // Functions are attached to a module when their ModuleConfigId equals
                            // the module's ModuleConfigId.
                            moduleData.FunctionalModules = FunctionalData.Where(t => t.ModuleConfigId == item.ModuleConfigId).ToList();
                            mdata.Add(moduleData);
                        }
                        //操作数据库获取小程序相关配置
                        deatist.ModuleModelDatas = mdata;
                        dataList.Add(deatist);
                    }

                    //缓存
                    if (isUseCache)
                        redisCache.WriteCache(dataList, ckey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                }

                var Key20190517 = Config.GetValue("Key20190517");//公众号获取openid Key
                var appUrl = Config.GetValue("UserCenterUrl");
                var zjCenterUrl = Config.GetValue("ZJCenterUrl");
                var linkEncry = Common.StoreCommon.GetLinkSuffix(client);
                if (linkEncry.Length == 0)
                    throw new Exception("出错啦，请重试！");
                var entity = new ResFeatureChannel();
                if (dataList != null && dataList.Count() > 0)
                {
                    if ((!data.ChannelKey.IsEmpty() || !data.SpecialCode.IsEmpty()))
                    {
                        string myChannelKey = data.SpecialCode.IsEmpty() ? data.ChannelKey : data.SpecialCode;
                        entity = dataList.Where(t => t.ChannelKey == myChannelKey).FirstOrDefault();
                        if (entity == null)
                        {
                            response.Code = EnumCode.请求错误;
                            response.Msg = "查无数据，请确认参数无误！";
                            return response;
                        }
                        //内购渠道相关处理
                        if (Config.GetValue("InnerOpen_ChannelKey").Contains(entity.ChannelKey) && (Config.GetValue("InnerOpenMark").ToBool()))//开关开且返回值等于A渠道编号
                        {
                            //屏蔽此渠道相关
                            if (!Config.GetValue("InnerAccounts").Contains(user.EnCode))
                            {
                                entity.ModuleModelDatas = new List<ModuleModelData>();
                                response.Data = entity;
                                response.Costtime = timer.TimerEnd();
                                response.Code = EnumCode.请求成功; response.Msg = "获取成功！";
                                return response;
                            }
                        }

                        List<ModuleModelData> mdata = new List<ModuleModelData>();
                        foreach (var item in entity.ModuleModelDatas)
                        {
                            if (item.FunctionalMode == 2)
                            {
                                List<FunctionalModule> flist = new List<FunctionalModule>();
                                int fcount = 0;
                                foreach (var i in item.FunctionalModules)
                                {
                                    // Same PlusMark rule as the newer method: PlusMark 1 functions
                                    // need a user whose PlusMark is 2.
                                    if (i != null && i.PlusMark == 1 && (user == null || user.PlusMark != 2))
                                        continue;
                                    if (i.EnabledMark == 1)
                                    {


                                        if (i.FunctionalMode == 2)
                                        {
                                            if (i.FunctionalValue.IsEmpty())
                                                continue;

                                            // Same link shapes as the newer method. ShopSet has no
                                            // case of its own here and falls to the default
                                            // base/EnCode/value?suffix form.
                                            switch (i.ModuleCode)
                                            {
                                                case "ShopGoldPriceLink":
                                                    {
                                                        i.FunctionalValue = $"{Config.GetValue("wechatshopurl")}/{(user != null ? user.EnCode : null)}/{Config.GetValue("AppShow")}/{Config.GetValue("ShopGoldPriceLink")}?{linkEncry}";//应用
                                                        break;
                                                    }
                                                case "CustomerServiceLink":
                                                case "1":
                                                    {
                                                        i.FunctionalValue = $"{(i.AppProjectId == 4 ? appUrl : zjCenterUrl)}/{i.FunctionalValue}?{linkEncry}";
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        i.FunctionalValue = (i.AppProjectId == 4 ? appUrl : zjCenterUrl) + "/" + user?.EnCode + "/" + i.FunctionalValue + "?" + linkEncry;
                                                        break;
                                                    }
                                            }
                                        }


                                        fcount++;
                                        flist.Add(i);
                                        // As in the newer method, the module's list ends up
                                        // holding only the kept functions. A module with none kept
                                        // is skipped by the fcount check.
                                        item.FunctionalModules = flist;
                                    }
                                }
                                if (fcount == 0)
                                    continue;
                            }

                            mdata.Add(item);
                        }
                        entity.ModuleModelDatas = mdata;
                    }
                }
                response.Data = entity;
                // Costtime is set only on this success path. The catch below leaves it unset.
                response.Costtime = timer.TimerEnd();
                response.Code = EnumCode.请求成功; response.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                // The exception detail is not passed on. The client receives a fixed message and
                // null Data.
                response.Code = EnumCode.请求异常;
                response.Msg = "数据获取出错！";
                response.Data = null;
            }
            return response;
        }

        /// <summary>
        /// 获取功能模块
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<FuncModuleData> GetFunctionalModules(ReqEntryModel data)
        {
            // Returns one module of a channel, chosen by EntryKey and cached per customer, channel
            // and entry key.
            var response = new ResEntity<FuncModuleData>();
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.Token已过期) { response.Error(client); return response; }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                // ChannelKey selects the channel and EntryKey the module within it. Both are
                // required, because they are also parts of the cache key.
                if (data.IsEmpty() || data.EntryKey.IsEmpty() || data.ChannelKey.IsEmpty())
                {
                    response.Msg = "请求参数不能为空！";
                    response.Code = EnumCode.请求错误;
                    return response;
                }

                var user = TjCommon.GetUser(client);
                var cKey = "";
                // The key is named after GetStoreFunctionalModel rather than this method. It
                // combines the customer id, channel and entry key, so each combination is cached
                // separately.
                cKey = $"ToolWcfService_AppCommon_GetStoreFunctionalModel:{user?.CustomerId}_{data.ChannelKey}_{data.EntryKey}";

                //如果事先存在且无变更，直接返回(目前该方法存在VIP判定，故先预留一段时间测试，不影响原有的功能模块)
                var cache = redisCache.GetCache<FuncModuleData>(cKey);
                // A cached module is returned immediately without calling the remote source again.
                if (cache != null)
                {
                    response.Data = cache;
                    response.Code = EnumCode.请求成功;
                    response.Msg = "获取成功！";
                    response.Costtime = timer.TimerEnd();
                    return response;
                }
                else
                {
                    // Calls the remote V3 source for the whole channel, then keeps only the module
                    // whose ModuleCode equals EntryKey.
                    var moduleDatas = new ZJCommonInfo(client).GetFunctionalModuleDataV3(data, client);
                    if (moduleDatas.Code == EnumCode.请求成功)
                    {
                        var toolModel = new FuncModuleData();
                        var m = moduleDatas.Data?.ModuleModelDatas?.FirstOrDefault(t => t.ModuleCode == data.EntryKey);
                        // When no module matches, toolModel stays empty and is still returned as
                        // Data.
                        if (m.IsNotEmpty())
                            CommonMethod.Mapper(m, ref toolModel);
                        response.Data = toolModel;
                    }

                    // When the V3 call does not succeed, Data is left unset, nothing is cached,
                    // and the response still ends with the success code below.
                    if (response.Data.IsNotEmpty())
                        redisCache.WriteCache(response.Data, cKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
                }

                response.Code = EnumCode.请求成功; response.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                response.Error(ex, "GetStoreFunctionalModel");
                response.Msg = "获取数据失败！";
            }
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 智慧门店对接[用户中心]
        /// 使用该接口需先先登录 ToolLoginService.svc 接口，使用对应的Token信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<StoreFunctionalModule> GetStoreFunctionalModule(ReqEntryModel data)
        {
            // The timer starts first here, but the failed-verification return below still leaves
            // Costtime unset.
            var timer = CommonHelper.TimerStart();
            var response = new ResEntity<StoreFunctionalModule>().Create();
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.请求成功)
            {
                response.Error(client);
                return response;
            }

            // The helper builds the whole response, which replaces the one created above. Only
            // Costtime is added afterwards.
            response = new ZJCommonInfo(client).GetStoreFunctionalModule(data, null);
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 获取版本信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResUniAPPVersionModel> GetUniAppVersion(ReqUniAPPVersion data)
        {
            var response = new ResEntity<ResUniAPPVersionModel>().Create();
            client = new VerificationHelp().Verification2();
            // Any verification code other than success stops the request. This is stricter than
            // the menu endpoints, which stop only on an expired token.
            if (client.Code != EnumCode.请求成功)
            {
                response.Error(client);
                return response;
            }

            try
            {
                var user = TjCommon.GetUser(client);
                // The program code is required. A missing one gets the same "not maintained" reply
                // as a code with no version row.
                if (data.AppVersionCode.IsEmpty())
                {
                    response.Code = EnumCode.请求错误;
                    response.Msg = "未进行版本维护！";
                    response.Data = null;
                    return response;
                }
                // Looks up version rows for the program code with MarkTypedata 1 and returns the
                // first row the list query yields.
                var newData = new CommonAppUniVersionBLL().GetPageList(null, new { ProgramCode = data.AppVersionCode, MarkTypedata = 1 }.ToJson()).FirstOrDefault();
                if (newData == null)
                {
                    response.Code = EnumCode.请求错误;
                    response.Msg = "未进行版本维护！";
                    response.Data = null;
                    return response;
                }
                else
                {
                    var mdata = new ResUniAPPVersionModel();
                    // Mapper copies the matching fields of the version row into the response
                    // model.
                    CommonMethod.Mapper(newData, ref mdata);
                    response.Data = mdata;
                    response.Code = EnumCode.请求成功; response.Msg = "获取成功";
                }
            }
            catch (Exception ex)
            {
                response.Code = EnumCode.请求异常;
                response.Msg = CommonMethod.GetException(ex);
                // Besides returning the message to the client, the failure is logged under this
                // method's name.
                Utils.Info(new StackTrace().GetFrame(0).GetMethod().Name, ex.Message);
            }
            return response;
        }

        /// <summary>
        /// 获取版本信息-List
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResUniAPPVersionModel>> GetUniAppVersionList(ReqUniAPPVersion data)
        {
            var response = new ResEntity<List<ResUniAPPVersionModel>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.请求成功)
            {
                response.Error(client);
                return response;
            }

            try
            {
                var user = TjCommon.GetUser(client);
                // At least one program code is required. A null or empty list is rejected with the
                // "not maintained" reply.
                if (!data.AppVersionCodes.IsNotEmptyList())
                {
                    response.Code = EnumCode.请求错误;
                    response.Msg = "未进行版本维护！";
                    response.Data = null;
                    return response;
                }
                // Codes are sent as one comma-joined string, for example ["a","b"] becomes "a,b".
                // UniTestMark defaults to 1 when the request leaves it empty.
                var newDataList = new CommonAppUniVersionBLL().GetPageList(null, new { ProgramCodes = string.Join(",", data.AppVersionCodes), UniTestMark = data.UniTestMark.IsEmpty() ? (int?)1 : data.UniTestMark }.ToJson()).ToList();
                if (!newDataList.IsNotEmptyList())
                {
                    response.Code = EnumCode.请求错误;
                    response.Msg = "未进行版本维护！";
                    response.Data = null;
                    return response;
                }
                else
                {
                    var mdataList = new List<ResUniAPPVersionModel>();
                    var mdata = new ResUniAPPVersionModel();
                    foreach (var item in newDataList)
                    {
                        // A new model is created for each row, so every list entry is a separate
                        // object rather than one shared instance.
                        mdata = new ResUniAPPVersionModel();
                        CommonMethod.Mapper(item, ref mdata);
                        mdataList.Add(mdata);
                    }
                    response.Data = mdataList;
                    // RecordCount reports how many version rows were returned.
                    response.RecordCount = mdataList.Count();
                    response.Code = EnumCode.请求成功; response.Msg = "获取成功";
                }
            }
            catch (Exception ex)
            {
                response.Code = EnumCode.请求异常;
                response.Msg = CommonMethod.GetException(ex);
                Utils.Info(new StackTrace().GetFrame(0).GetMethod().Name, ex.Message);
            }
            return response;
        }

        /// <summary>
        /// 获取弹出公告信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResConfigDetailModel> GetPopConfigModel(ReqEntryModel data)
        {
            // Returns at most one popup entry for the category in CategoryId. A missing category
            // or no matching entry gives a success code with no data.
            var response = new ResEntity<ResConfigDetailModel>();
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.Token已过期) { response.Error(client); return response; }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // An empty category is not treated as an error. It returns the success code with a
                // "no data" message.
                if (data.CategoryId.IsEmpty())
                {
                    response.Code = EnumCode.请求成功; response.Msg = "查无数据！";
                    response.Data = null;
                    return response;

                }
                ResConfigDetailModel dataList = null;
                // Only LicenseCheckMark and PopMessage produce data. Any other category leaves
                // dataList null, and the reply is success with no data.
                switch (data.CategoryId)
                {
                    // Users without a licence check mark of 2, including anonymous users, get the
                    // LicenseCheckMark entry. Users with a mark of 2 and PlusMark 2 with
                    // PlusTestMark 3 or 4 get nothing. All other users get the PlusTestMark entry.
                    // Each lookup uses EntryKey as EnCode.
                    case "LicenseCheckMark":
                        {
                            //非
                            if (user == null || (user.LicenseCheckMark.ToInt() != 2))
                            {
                                dataList = new StoreCommonConfigDetailBLL().GetWcfList(new { CategoryId = "LicenseCheckMark", EnCode = data.EntryKey }.ToJson()).FirstOrDefault();
                                break;
                            }
                            //后门不屏蔽文旅数据
                            if (user != null && (user.PlusMark == 2 && (user.PlusTestMark == 3 || user.PlusTestMark == 4)))
                            {
                                dataList = null;
                                break;
                            }
                            dataList = new StoreCommonConfigDetailBLL().GetWcfList(new { CategoryId = "PlusTestMark", EnCode = data.EntryKey }.ToJson()).FirstOrDefault();
                        }
                        break;
                    // The PopMessage branch needs a logged-in user, and it returns data only when
                    // the user's gold-price setup is incomplete and an EntryKey is given.
                    case "PopMessage":  // 首页提示消息 Start  20230717 暂只支持小程序终端 后续再开
                        {
                            if (user == null)
                                break;
                            var customerServer = new ZJCommonInfo(client);
                            // Reads the user's role mark for the given channel id and converts it
                            // to bool. The result is passed to the setup-completeness check.
                            var userCheckMark = customerServer.GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }, null).Data.ToBool();  // 检查是否 运营中心
                            PriceMechanismCenter _psPriceMechanism = new PriceMechanismCenter();
                            // Looks up the customer's gold-price mode; its ShopGoldPriceV2SetId is
                            // what the completeness check inspects.
                            var shopGoldData = _psPriceMechanism.GetMode(user.CustomerId, false);  // 获取当前员工客户 对应的渠道 ID

                            // 检查配置是否补全
                            var v2SetId = shopGoldData?.ShopGoldPriceV2SetId;
                            // The popup is built only when IsCompleteSetup returns exactly false.
                            var setupRes = _psPriceMechanism.IsCompleteSetup(v2SetId, userCheckMark);
                            if (setupRes == false && !data.EntryKey.IsEmpty())
                            {
                                var lis = customerServer.GetCommonConfigDetail(data.CategoryId);
                                if (lis.IsNotEmptyList())
                                {
                                    if (data.EntryKey.IsNotEmpty())
                                        dataList = lis.Where(t => t.ParameterCode == data.EntryKey).FirstOrDefault();
                                    else
                                        dataList = lis.FirstOrDefault();
                                }
                                //20230724  零售中心是否开启
                                var functionalCode = "GoldPriceManauni";
                                Func<ModuleModelData, bool> fcF1 = t => t.FunctionalModules.Where(a => a.FunctionalCode == functionalCode).Count() > 0;
                                Func<FunctionalModule, bool> fcF2 = t => t.FunctionalCode == functionalCode;
                                // Searches the RetailCenter channel from the V3 source for the
                                // first module containing a function coded GoldPriceManauni, and
                                // takes that function. Any missing step along the null-conditional
                                // chain yields null.
                                var fcres1 = customerServer.GetFunctionalModuleDataV3(new ReqEntryModel() { ChannelKey = "RetailCenter" }, null)?.Data?.ModuleModelDatas?.Where(fcF1)?.FirstOrDefault()?.FunctionalModules?.FirstOrDefault(fcF2);
                                if (dataList != null)
                                    dataList.FunctionalModule = fcres1;
                            }
                        }
                        break;
                }

                // Data is set only when an entry was found, so a category with no match returns
                // success with Data left unset.
                if (dataList.IsNotEmpty())
                {
                    response.Data = dataList;
                }
                response.Code = EnumCode.请求成功; response.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                // The exception is not copied into Msg here. The client receives EnumCode.请求异常
                // with null Data.
                response.Code = EnumCode.请求异常;
                CommonMethod.GetException(ex);
                response.Data = null;
            }
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 通用配置接口
        /// </summary>
        /// <param name="data">data.EntryKey-当前入口三颗星魔方端；EnCode-为空则全部返回</param>
        /// <returns></returns>
        public ResEntity<List<ResConfigDetailModel>> GetCommonConfigList(ReqEntryModel data)
        {
            // Returns common config entries by category (SpecialCode) and entry code (EntryKey),
            // sorted by SortCode. Category-only requests are cached.
            var response = new ResEntity<List<ResConfigDetailModel>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.Token已过期) { response.Error(client); return response; }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // At least one of EntryKey or SpecialCode must be given. With neither, the call
                // returns success with no data instead of listing everything.
                if (data.EntryKey.IsEmpty() && data.SpecialCode.IsEmpty())
                {
                    response.Code = EnumCode.请求成功; response.Msg = "查无数据！";
                    response.Data = null;
                    return response;
                }

                var ckey = "";
                bool isUseCache = true;
                // The key combines the method name, the customer's CustomerEnCode and SpecialCode.
                // It does not include EntryKey, so requests that carry an EntryKey bypass the
                // cache entirely.
                ckey = $"ToolWcfService_AppCommon_{new StackTrace().GetFrame(0).GetMethod().Name}_{user?.CustomerEnCode}_{data.SpecialCode}";
                if (data.EntryKey.IsNotEmpty())
                    isUseCache = false;
                if (isUseCache)
                {
                    // The whole response object is cached, not only the list. A hit is returned
                    // with a fresh Costtime.
                    var cacheData = redisCache.GetCache<ResEntity<List<ResConfigDetailModel>>>(ckey);
                    if (cacheData != null)
                    {
                        cacheData.Costtime = timer.TimerEnd();
                        return cacheData;
                    }
                }
                // The category and entry code are passed as filter values, and the rows are
                // ordered by SortCode in ascending order.
                var dataList = new StoreCommonConfigDetailBLL().GetWcfList(new { CategoryId = data.SpecialCode, EnCode = data.EntryKey }.ToJson()).OrderBy(t => t.SortCode);
                response.Data = dataList.ToList();
                response.RecordCount = dataList.Count();
                response.Code = EnumCode.请求成功; response.Msg = "获取成功！";
                // Only non-empty results are cached, for StaticDataExpireTime minutes, so an empty
                // category is queried again on the next call.
                if (isUseCache && dataList.IsNotEmptyList())
                    redisCache.WriteCache(response, ckey, DateTime.Now.AddMinutes(StaticDataExpireTime));
            }
            catch (Exception ex)
            {
                response.Error(ex, "AppCommon.GetCommonConfigList");
                response.Msg = "获取失败";
            }
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 根据类别获取单人-路径
        /// </summary>
        /// <param name="data">data.EntryKey-当前入口三颗星魔方端；EnCode-为空则全部返回</param>
        /// <returns></returns>
        public ResEntity<CategoryModel> GetSpreadPictureModel(ReqCategoryModel data)
        {
            var response = new ResEntity<CategoryModel>().Create();
            client = new VerificationHelp().Verification2();
            // Only a fully successful verification may read these configuration values.
            if (client.Code != EnumCode.请求成功)
            {
                response.Error(client);
                return response;
            }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                // An empty category returns the success code with a message and null Data rather
                // than an error code.
                if (data.CategoryId.IsEmpty())
                {
                    response.Msg = "类别不能为空!";
                    response.Code = EnumCode.请求成功;
                    response.Data = null;
                    return response;
                }

                var user = TjCommon.GetUser(client);
                // CategoryId is used directly as the config key name, and a missing key becomes an
                // empty string.
                var imageUrl = Config.GetValue(data.CategoryId ?? "") ?? "";
                CategoryModel imgModel = new CategoryModel
                {
                    CategoryId = data.CategoryId,
                    //只返回图片地址（http/https 或站点路径）的配置，其他配置（密钥等）不返回
                    ImageUrl = imageUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || imageUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || imageUrl.StartsWith("/") ? imageUrl : null
                };

                response.Data = imgModel;
                response.Code = EnumCode.请求成功;
            }
            catch (Exception ex)
            {
                response.Code = EnumCode.请求异常;
                response.Msg = CommonMethod.GetException(ex);
                // The failure is logged together with the request JSON under this method's name.
                LogCommon.GetRequestJson(1, OperationType.Update, (new StackTrace().GetFrame(0).GetMethod().Name), data.ToJson(), "");
            }
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 消息类别列表
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResMessageCategoryModel>> GetMessageCategoryList()
        {
            var response = new ResEntity<List<ResMessageCategoryModel>>();
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.Token已过期) { response.Error(client); return response; }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                List<ResMessageCategoryModel> messageCategoryModels = new List<ResMessageCategoryModel>();
                // The categories are fixed in code, with ids 1 and 2 and their icons. Nothing is
                // read from the database or the cache.
                messageCategoryModels.Add(new ResMessageCategoryModel()
                {
                    CategoryId = 1,
                    CategoryName = "系统通知",
                    EntryIcon = "https://img.storeapp.example/WisdomStore/ShopAD/2312271132284541.png"
                });
                messageCategoryModels.Add(new ResMessageCategoryModel()
                {
                    CategoryId = 2,
                    CategoryName = "营销消息",
                    EntryIcon = "https://img.storeapp.example/WisdomStore/ShopAD/2312301406386408.png"
                });
                response.Data = messageCategoryModels;
                // RecordCount is always 2 here, matching the two fixed entries.
                response.RecordCount = messageCategoryModels.Count;
                response.Code = EnumCode.请求成功; response.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                response.Error(ex, "");
                response.Msg = "获取失败";
            }
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 消息列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResMessageModel>> GetMessageList(ReqMessageModel data)
        {
            var response = new ResEntity<List<ResMessageModel>>();
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.Token已过期) { response.Error(client); return response; }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                MsgServiceInfo msgServic = new MsgServiceInfo(client);
                // The message service builds the full response, which replaces the local one. Only
                // Costtime is added afterwards.
                response = msgServic.GetMessageModelList(data, null);
            }
            catch (Exception ex)
            {
                response.Error(ex, "");
                response.Msg = "获取失败";
            }
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 获取消息未读数量
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<int> GetUnReadMessageNums(ReqMessageModel data)
        {
            var response = new ResValueEntity<int>();
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.Token已过期) { response.Error(client); return response; }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                // Without a verified customer, the count is 0 and returned immediately, without
                // Costtime and without calling the message service.
                if (client?.Data == null || client.Data.CustomerId.IsEmpty())
                {
                    response.Data = 0;
                    return response;
                }

                MsgServiceInfo msgServic = new MsgServiceInfo(client);
                // The service gets the verification result so it can count messages for that
                // customer.
                response = msgServic.GetUnReadMessageNums(data, client);

            }
            catch (Exception ex)
            {
                // Wraps the error with the request JSON and the customer id so the log shows which
                // call failed. The client still receives a count of 0.
                response.Error(new Exception(ex.Message + $"；ErrData:{data.ToJson()}；client:{client?.Data?.CustomerId}"), new StackTrace().GetFrame(0).GetMethod().Name);
                response.Data = 0;
            }
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 更新已读消息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity UpdateMsgReadStatus(ReqUpdateReadStatus data)
        {
            var response = new ResEntity();
            client = new VerificationHelp().Verification2();
            if (client.Code == EnumCode.Token已过期) { response.Error(client); return response; }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                // The request needs at least one id in ReadIds or IsAll set to true. For example,
                // ReadIds empty with IsAll null or false is rejected, while ReadIds empty with
                // IsAll true marks all messages.
                if (!data.ReadIds.IsNotEmptyList() && data.IsAll != true)
                {
                    response.Msg = "请求参数异常";
                    response.Code = EnumCode.请求错误;
                    return response;
                }

                MsgServiceInfo msgServic = new MsgServiceInfo(client);
                // The user id always comes from the verified token and overwrites any value sent
                // in the request.
                data.UserId = client.Data.CustomerId;
                response = msgServic.UpdateMsgReadStatus(data);

            }
            catch (Exception ex)
            {
                response.Error(ex, "");
                // This message is set for any failure, including a failed update.
                response.Msg = "获取失败";
            }
            response.Costtime = timer.TimerEnd();
            return response;
        }

        /// <summary>
        /// 系统级配置信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns>data.CategoryId-配置的Key</returns>
        public ResEntity<object> GetPartSysConfig(ReqCategoryModel data)
        {
            var response = new ResEntity<object>();
            client = new VerificationHelp().Verification2();
            // Only a fully successful verification may read system texts.
            if (client.Code != EnumCode.请求成功)
            {
                response.Error(client);
                return response;
            }

            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                // An empty key returns the success code with a message and null Data.
                if (data.CategoryId.IsEmpty())
                {
                    response.Msg = "类别不能为空!";
                    response.Code = EnumCode.请求成功;
                    response.Data = null;
                    return response;
                }

                // Enum.Parse is case-sensitive and also accepts numeric strings. An unknown name
                // throws, and the catch below reports it as EnumCode.请求异常.
                var configKey = (EnumPartSysConfig)Enum.Parse(typeof(EnumPartSysConfig), data.CategoryId);
                // Only AppGoldAgreementMsg has a text. Any other valid enum name returns success
                // with Data left null.
                if (data.CategoryId.IsNotEmpty() && configKey == EnumPartSysConfig.AppGoldAgreementMsg)
                {
                    response.Data = "我已阅读并同意: 因珠宝产品属于贵重物品，定单支付后若非产品质量问题暂不予退换货品!如有其他疑问，请及时联系您的专属珠宝顾问咨询了解!";
                }

                response.Code = EnumCode.请求成功;
            }
            catch (Exception ex)
            {
                response.Code = EnumCode.请求异常;
                response.Msg = CommonMethod.GetException(ex);
                LogCommon.GetRequestJson(1, OperationType.Update, (new StackTrace().GetFrame(0).GetMethod().Name), data.ToJson(), "");
            }
            response.Costtime = timer.TimerEnd();
            return response;
        }
        #endregion
    }
}
