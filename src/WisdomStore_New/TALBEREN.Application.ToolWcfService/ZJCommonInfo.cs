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
        public ResEntity<ResFeatureChannel> GetFunctionalModuleDataV2(ReqEntryModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResFeatureChannel> entity = new ResEntity<ResFeatureChannel>().Create();
            if (Client != null)
            {
                this.client = Client;
            }
            try
            {
                bool flag = true;
                bool flag3;
                ClientEntity user = Common.TjCommon.GetUser(this.client);
                List<ResFeatureChannel> featureChannel = new List<ResFeatureChannel>();
                string channelKey = data.SpecialCode.IsEmpty() ? data.ChannelKey : data.SpecialCode;
                string item = string.Format("ToolWcfService_ZJCommonInfo_GetFunctionalModuleData_{0}", user?.PlusMark);
                if (channelKey.IsNotEmpty())
                {
                    item = item + "_" + channelKey;
                }
                item = item + "_" + user.CustomerEnCode + "_" + user.EnCode;
                ResEntity<ResFeatureChannel> entity2 = redisCache.GetCache<ResEntity<ResFeatureChannel>>(item);
                if (entity2 != null)
                {
                    return entity2;
                }
                string customerEnCode = user.CustomerEnCode;
                string key = "ToolWcfService_ZJCommonInfo_GetFunctionalModuleData_EnCode_" + customerEnCode;
                if (redisCache.GetCache<string>(key).IsNotEmpty())
                {
                    Thread.Sleep(100);
                }
                else
                {
                    redisCache.WriteCache<string>(customerEnCode, key, DateTime.Now.AddMinutes(1.0));
                }
                string channelKey2 = "ToolWcfService_ZJCommonInfo_ResFeatureChannels_" + customerEnCode;
                if (flag)
                {
                    List<ResFeatureChannel> cache = redisCache.GetCache<List<ResFeatureChannel>>(channelKey2);
                    if (cache != null)
                    {
                        featureChannel = cache;
                    }
                }
                if (!featureChannel.IsNotEmptyList<ResFeatureChannel>())
                {
                    List<ResFeatureChannel> list3 = redisCache.GetCache<List<ResFeatureChannel>>(channelKey2);
                    if (list3.IsNotEmptyList<ResFeatureChannel>())
                    {
                        featureChannel = list3;
                    }
                    else
                    {
                        using (StreamReader reader = File.OpenText(HttpContext.Current.Server.MapPath("~/XmlConfig/functionalmodule.json") ?? ""))
                        {
                            featureChannel = ((JObject)JToken.ReadFrom(new JsonTextReader(reader)))["FunctionalModuleData"].ToObject<List<ResFeatureChannel>>();
                            if (flag)
                            {
                                redisCache.WriteCache<List<ResFeatureChannel>>(featureChannel, channelKey2, DateTime.Now.AddMinutes(10.0));
                            }
                        }
                    }
                }
                Config.GetValue("Key20190517");
                string text3 = Config.GetValue("UserCenterUrl");
                string url = Config.GetValue("ZJCenterUrl");
                flag3 = Config.GetValue("InnerOpenMark").ToBool();
                string str4 = Config.GetValue("InnerAccounts").ToString();
                string str5 = Config.GetValue("InnerOpen_ChannelKey").ToString();
                string str6 = Config.GetValue("InnerOpen_FunctionalCode").ToString();
                string linkSuffix = StoreCommon.GetLinkSuffix(this.client);
                if (linkSuffix.Length == 0)
                {
                    throw new Exception("出错啦，请重试！");
                }
                ResFeatureChannel resFeatureChannel = new ResFeatureChannel();
                if (featureChannel.IsNotEmptyList<ResFeatureChannel>() && (!data.ChannelKey.IsEmpty() || !data.SpecialCode.IsEmpty()))
                {
                    resFeatureChannel = featureChannel.Where<ResFeatureChannel>(t => (t.ChannelKey == channelKey)).FirstOrDefault<ResFeatureChannel>();
                    if (resFeatureChannel == null)
                    {
                        entity.Code = EnumCode.fail;
                        entity.Msg = "查无数据，请确认参数无误！";
                        return entity;
                    }
                    if (((str5.Contains(resFeatureChannel.ChannelKey) && flag3) && (user.EnCode.IsEmpty() || !str4.Contains(user?.EnCode))))
                    {
                        resFeatureChannel.ModuleModelDatas = new List<ModuleModelData>();
                        entity.Data = resFeatureChannel;
                        entity.Code = EnumCode.success;
                        entity.Msg = "获取成功！";
                        return entity;
                    }
                    List<ModuleModelData> list5 = new List<ModuleModelData>();
                    foreach (ModuleModelData data3 in resFeatureChannel.ModuleModelDatas)
                    {
                        int? functionalMode = data3.FunctionalMode;
                        int num = 2;
                        if ((functionalMode.GetValueOrDefault() == num) && functionalMode.HasValue)
                        {
                            List<FunctionalModule> list6 = new List<FunctionalModule>();
                            int num2 = 0;
                            foreach (FunctionalModule module in data3.FunctionalModules)
                            {
                                if (!flag3 || !module.FunctionalCode.IsNotEmpty() || !str6.Contains(module.FunctionalCode) || (!user.EnCode.IsEmpty() && str4.Contains(user.EnCode)))
                                {
                                    if (module != null && module.PlusMark == 1 && (user == null || user.PlusMark != 2))
                                    {
                                        continue;
                                    }
                                    if (module.EnabledMark == 1)
                                    {
                                        functionalMode = module.FunctionalMode;
                                        num = 2;
                                        if ((functionalMode.GetValueOrDefault() == num) && functionalMode.HasValue)
                                        {
                                            if (module.FunctionalValue.IsEmpty())
                                            {
                                                continue;
                                            }
                                            string str8 = module.ModuleCode;
                                            if (str8 == "ShopGoldPriceLink")
                                            {
                                                module.FunctionalValue = $"{Config.GetValue("wechatshopurl")}/{user?.EnCode}/{Config.GetValue("AppShow")}/{Config.GetValue("ShopGoldPriceLink")}?{linkSuffix}";
                                            }
                                            else if (str8 == "ShopSet")
                                            {
                                                string[] textArray1 = new string[] { (module.AppProjectId == 4) ? text3 : url, "/", user?.EnCode, "/", module.FunctionalValue, "?", linkSuffix };
                                                module.FunctionalValue = string.Concat(textArray1);
                                            }
                                            else if ((str8 == "CustomerServiceLink") || (str8 == "1"))
                                            {
                                                string[] textArray2 = new string[] { (module.AppProjectId == 4) ? text3 : url, "/", module.FunctionalValue, "?", linkSuffix };
                                                module.FunctionalValue = string.Concat(textArray2);
                                            }
                                            else
                                            {
                                                string[] textArray3 = new string[] { (module.AppProjectId == 4) ? text3 : url, "/", user?.EnCode, "/", module.FunctionalValue, "?", linkSuffix };
                                                module.FunctionalValue = string.Concat(textArray3);
                                            }
                                        }
                                        functionalMode = module.FunctionalMode;
                                        num = 3;
                                        if (((functionalMode.GetValueOrDefault() == num) && functionalMode.HasValue) && (module.FunctionalCode == "UniGoldMarket"))
                                        {
                                            module.FunctionalValue = module.FunctionalValue + "?enCode=" + user?.EnCode;
                                        }
                                        num2++;
                                        list6.Add(module);
                                        data3.FunctionalModules = list6;
                                    }
                                }
                            }
                            if (num2 == 0)
                            {
                                continue;
                            }
                        }
                        list5.Add(data3);
                    }
                    resFeatureChannel.ModuleModelDatas = list5;
                }
                entity.Data = resFeatureChannel;
                entity.Code = EnumCode.success;
                entity.Msg = "获取成功！";
                if (flag && resFeatureChannel.ModuleModelDatas.IsNotEmptyList<ModuleModelData>())
                {
                    redisCache.WriteCache<ResEntity<ResFeatureChannel>>(entity, item, DateTime.Now.AddMinutes((double)LongDataExpireTime));
                }
            }
            catch (Exception exception)
            {
                entity.Error(new Exception(exception.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return entity;
        }
    }
}
