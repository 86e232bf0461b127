/*
 * Builds the feature-channel response for the calling client's user. A finished result is cached
 * per user plus-level, channel key, customer code and user code, and is returned straight away
 * when present. Otherwise the full channel list is loaded, first from a per-customer Redis entry
 * and then from functionalmodule.json. The channel matching the requested key is picked, and its
 * modules are filtered by the inner-open and plus rules. Their link values are rewritten into full
 * URLs, and the outcome is cached when it holds any module group.
 */
namespace TALBEREN.Application.ToolWcfService
{
    using Common;
    using TALBEREN.Application.ToolEntity;
    using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
    using Learun.Util;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Web;

    public partial class ZJCommonInfo
    {
        /// <summary>
        /// When Client is passed it replaces this.client on the instance, so later calls on the
        /// same object also use it.
        /// </summary>
        public ResEntity<ResFeatureChannel> GetFunctionalModuleDataV2(ReqEntryModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResFeatureChannel> entity = new ResEntity<ResFeatureChannel>().Create();
            if (Client != null)
            {
                this.client = Client;
            }
            try
            {
                bool useCache = true;
                bool innerOpenMark;
                ClientEntity user = Common.TjCommon.GetUser(this.client);
                List<ResFeatureChannel> featureChannel = new List<ResFeatureChannel>();
                // SpecialCode wins over ChannelKey whenever it is non-empty; the chosen value
                // drives both the cache key and the channel lookup.
                string channelKey = data.SpecialCode.IsEmpty() ? data.ChannelKey : data.SpecialCode;
                // Example: PlusMark 2, channel "C1", customer "K", user "E" gives
                // "ToolWcfService_ZJCommonInfo_GetFunctionalModuleData_2_C1_K_E"; with no channel
                // key the "_C1" segment is absent.
                string cacheKey = string.Format("ToolWcfService_ZJCommonInfo_GetFunctionalModuleData_{0}", user?.PlusMark);
                if (channelKey.IsNotEmpty())
                {
                    cacheKey = cacheKey + "_" + channelKey;
                }
                cacheKey = cacheKey + "_" + user.CustomerEnCode + "_" + user.EnCode;
                // A hit returns the stored response as is, skipping the customer marker, the
                // config reads and all filtering.
                ResEntity<ResFeatureChannel> cachedEntity = redisCache.GetCache<ResEntity<ResFeatureChannel>>(cacheKey);
                if (cachedEntity != null)
                {
                    return cachedEntity;
                }
                string customerEnCode = user.CustomerEnCode;
                string key = "ToolWcfService_ZJCommonInfo_GetFunctionalModuleData_EnCode_" + customerEnCode;
                // If another request for this customer set the marker within the last minute, this
                // one waits 100 ms before going on; otherwise it sets the marker with a one-minute
                // expiry.
                if (redisCache.GetCache<string>(key).IsNotEmpty())
                {
                    Thread.Sleep(100);
                }
                else
                {
                    redisCache.WriteCache<string>(customerEnCode, key, DateTime.Now.AddMinutes(1.0));
                }
                // The unfiltered channel list is shared by every user of one customer and kept for
                // ten minutes (see the write below).
                string channelKey2 = "ToolWcfService_ZJCommonInfo_ResFeatureChannels_" + customerEnCode;
                if (useCache)
                {
                    List<ResFeatureChannel> cache = redisCache.GetCache<List<ResFeatureChannel>>(channelKey2);
                    if (cache != null)
                    {
                        featureChannel = cache;
                    }
                }
                // When the first read gave nothing, the same key is read again, and the JSON file
                // is the last source.
                if (!featureChannel.IsNotEmptyList<ResFeatureChannel>())
                {
                    List<ResFeatureChannel> cachedChannels = redisCache.GetCache<List<ResFeatureChannel>>(channelKey2);
                    if (cachedChannels.IsNotEmptyList<ResFeatureChannel>())
                    {
                        featureChannel = cachedChannels;
                    }
                    else
                    {
                        using (StreamReader reader = File.OpenText(HttpContext.Current.Server.MapPath("~/XmlConfig/functionalmodule.json") ?? ""))
                        {
                            // The file must be a JSON object whose "FunctionalModuleData" property
                            // is an array of channels.
                            featureChannel = ((JObject)JToken.ReadFrom(new JsonTextReader(reader)))["FunctionalModuleData"].ToObject<List<ResFeatureChannel>>();
                            if (useCache)
                            {
                                redisCache.WriteCache<List<ResFeatureChannel>>(featureChannel, channelKey2, DateTime.Now.AddMinutes(10.0));
                            }
                        }
                    }
                }
                Config.GetValue("Key20190517");
                string userCenterUrl = Config.GetValue("UserCenterUrl");
                string url = Config.GetValue("ZJCenterUrl");
                innerOpenMark = Config.GetValue("InnerOpenMark").ToBool();
                string innerAccounts = Config.GetValue("InnerAccounts").ToString();
                string innerOpenChannelKeys = Config.GetValue("InnerOpen_ChannelKey").ToString();
                string innerOpenFunctionalCodes = Config.GetValue("InnerOpen_FunctionalCode").ToString();
                string linkSuffix = StoreCommon.GetLinkSuffix(this.client);
                // An empty link suffix raises an exception, which the catch below turns into an
                // error response.
                if (linkSuffix.Length == 0)
                {
                    throw new Exception("出错啦，请重试！");
                }
                ResFeatureChannel resFeatureChannel = new ResFeatureChannel();
                // Without any key the response carries a new, empty ResFeatureChannel instead of a
                // looked-up channel.
                if (featureChannel.IsNotEmptyList<ResFeatureChannel>() && (!data.ChannelKey.IsEmpty() || !data.SpecialCode.IsEmpty()))
                {
                    resFeatureChannel = featureChannel.Where<ResFeatureChannel>(t => (t.ChannelKey == channelKey)).FirstOrDefault<ResFeatureChannel>();
                    if (resFeatureChannel == null)
                    {
                        entity.Code = EnumCode.fail;
                        entity.Msg = "查无数据，请确认参数无误！";
                        return entity;
                    }
                    // Inner-open configuration values are matched with string.Contains on the raw
                    // config text, so a key or account counts as listed when it appears anywhere
                    // in that text. A restricted channel gives non-inner users an empty module
                    // list.
                    if (((innerOpenChannelKeys.Contains(resFeatureChannel.ChannelKey) && innerOpenMark) && (user.EnCode.IsEmpty() || !innerAccounts.Contains(user?.EnCode))))
                    {
                        resFeatureChannel.ModuleModelDatas = new List<ModuleModelData>();
                        entity.Data = resFeatureChannel;
                        entity.Code = EnumCode.success;
                        entity.Msg = "获取成功！";
                        return entity;
                    }
                    List<ModuleModelData> moduleModelDatas = new List<ModuleModelData>();
                    // Only groups whose FunctionalMode is 2 are filtered module by module; groups
                    // of any other mode are kept unchanged.
                    foreach (ModuleModelData moduleModelData in resFeatureChannel.ModuleModelDatas)
                    {
                        int? functionalMode = moduleModelData.FunctionalMode;
                        int num = 2;
                        if ((functionalMode.GetValueOrDefault() == num) && functionalMode.HasValue)
                        {
                            List<FunctionalModule> functionalModules = new List<FunctionalModule>();
                            int moduleCount = 0;
                            foreach (FunctionalModule module in moduleModelData.FunctionalModules)
                            {
                                // A module passes this gate when inner-open is off, it has no
                                // code, its code is not inner-listed, or the user is an inner
                                // account.
                                if (!innerOpenMark || !module.FunctionalCode.IsNotEmpty() || !innerOpenFunctionalCodes.Contains(module.FunctionalCode) || (!user.EnCode.IsEmpty() && innerAccounts.Contains(user.EnCode)))
                                {
                                    // Modules marked PlusMark 1 are shown only to users whose
                                    // PlusMark is 2.
                                    if (module != null && module.PlusMark == 1 && (user == null || user.PlusMark != 2))
                                    {
                                        continue;
                                    }
                                    // Disabled modules are neither kept nor counted.
                                    if (module.EnabledMark == 1)
                                    {
                                        functionalMode = module.FunctionalMode;
                                        num = 2;
                                        // Link-mode modules need a relative value to build on; an
                                        // empty value drops the module.
                                        if ((functionalMode.GetValueOrDefault() == num) && functionalMode.HasValue)
                                        {
                                            if (module.FunctionalValue.IsEmpty())
                                            {
                                                continue;
                                            }
                                            string moduleCode = module.ModuleCode;
                                            if (moduleCode == "ShopGoldPriceLink")
                                            {
                                                // Result form:
                                                // {wechatshopurl}/{EnCode}/{AppShow}/{ShopGoldPriceLink}?{suffix},
                                                // all taken from config apart from the user code and
                                                // suffix.
                                                module.FunctionalValue = $"{Config.GetValue("wechatshopurl")}/{user?.EnCode}/{Config.GetValue("AppShow")}/{Config.GetValue("ShopGoldPriceLink")}?{linkSuffix}";
                                            }
                                            else if (moduleCode == "ShopSet")
                                            {
                                                // AppProjectId 4 uses UserCenterUrl as base, any
                                                // other value ZJCenterUrl; for example, value "page"
                                                // with user "E1" becomes "{base}/E1/page?{suffix}".
                                                module.FunctionalValue = string.Concat(new string[] { (module.AppProjectId == 4) ? userCenterUrl : url, "/", user?.EnCode, "/", module.FunctionalValue, "?", linkSuffix });
                                            }
                                            else if ((moduleCode == "CustomerServiceLink") || (moduleCode == "1"))
                                            {
                                                // These two module codes get no user-code segment:
                                                // "{base}/page?{suffix}".
                                                module.FunctionalValue = string.Concat(new string[] { (module.AppProjectId == 4) ? userCenterUrl : url, "/", module.FunctionalValue, "?", linkSuffix });
                                            }
                                            else
                                            {
                                                module.FunctionalValue = string.Concat(new string[] { (module.AppProjectId == 4) ? userCenterUrl : url, "/", user?.EnCode, "/", module.FunctionalValue, "?", linkSuffix });
                                            }
                                        }
                                        functionalMode = module.FunctionalMode;
                                        num = 3;
                                        if (((functionalMode.GetValueOrDefault() == num) && functionalMode.HasValue) && (module.FunctionalCode == "UniGoldMarket"))
                                        {
                                            // Mode-3 UniGoldMarket modules keep their value and
                                            // only get the user code appended as an enCode query
                                            // parameter.
                                            module.FunctionalValue = module.FunctionalValue + "?enCode=" + user?.EnCode;
                                        }
                                        moduleCount++;
                                        functionalModules.Add(module);
                                        // The group's module list is replaced by the kept modules;
                                        // the foreach still walks the list it started with.
                                        moduleModelData.FunctionalModules = functionalModules;
                                    }
                                }
                            }
                            // A mode-2 group left with no kept module is dropped from the
                            // response.
                            if (moduleCount == 0)
                            {
                                continue;
                            }
                        }
                        moduleModelDatas.Add(moduleModelData);
                    }
                    // The filtered groups replace the channel's groups on the object taken from
                    // the list.
                    resFeatureChannel.ModuleModelDatas = moduleModelDatas;
                }
                entity.Data = resFeatureChannel;
                entity.Code = EnumCode.success;
                entity.Msg = "获取成功！";
                // Only responses with at least one module group are cached, for LongDataExpireTime
                // minutes.
                if (useCache && resFeatureChannel.ModuleModelDatas.IsNotEmptyList<ModuleModelData>())
                {
                    redisCache.WriteCache<ResEntity<ResFeatureChannel>>(entity, cacheKey, DateTime.Now.AddMinutes((double)LongDataExpireTime));
                }
            }
            catch (Exception exception)
            {
                // Any failure is returned inside the entity, with the request serialized to JSON
                // and appended to the message.
                entity.Error(new Exception(exception.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return entity;
        }
    }
}
