/*
 * Serves three client calls. The first registers an account through dataService using a signed
 * request. The second checks submitted text for sensitive words through AliyunApi. The third loads
 * the feature-module channel configuration, filters it for the current user and rewrites its
 * links. IsContains and GetFunctionalModuleData overwrite the shared client field when a Client is
 * passed, and GetFunctionalModuleData then resolves the user and link suffix from that field.
 * Exceptions are caught and returned through the response's Error method, with the request
 * serialized to JSON appended to the message.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Loger;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using System.Web.SessionState;
using ZBS.Aliyun;
using zbs_Client_References.ICyteVexCommonServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJCommonInfo
    {
        public ResValueEntity<string> AccountRegForVirtual(AccountRegEntity data)
        {
            var res = new ResValueEntity<string>().Create();
            try
            {
                // Request fields are copied from the incoming entity first; the lines below then
                // set or override the device, version, signature and registration fields, whatever
                // the mapper copied.
                var model = new ReqAccountRegistrationData();
                if (data != null)
                    CommonMethod.Mapper(data, ref model);
                model.UserId = data.AccountRegId;
                model.Device = 21;
                model.OnlineMark = null;
                model.Time = Time.Gettime("0", 6);
                model.VerId = "1";
                // The sign is computed from Time, Device, UserId, VerId and OnlineMark as set just
                // above, so those five values must be final before this line.
                model.Sign = ValidateHelper.GetOutSign(model.Time, model.Device, model.UserId, model.VerId, model.OnlineMark);

                model.Rfrom = "StoreReg";
                model.RealName = data.UserName;
                // With no login password, the last six characters of the mobile number are used:
                // mobile "13800138000" gives "138000". A mobile shorter than six characters makes
                // Substring throw, which lands in the catch below.
                model.Password = data.UserLoginPassword.IsEmpty() ? data.Mobile.Substring(data.Mobile.Length - 6, 6) : data.UserLoginPassword;
                if (data.ParameterA.IsEmpty())
                {
                    // Without ParameterA the referrer code comes from the ReferrerId config value,
                    // and the literal is used only when that lookup returns null.
                    model.ReferrerId = Config.GetValue("ReferrerId") ?? "8BW2B";
                }
                else
                {
                    model.ReferrerId = data.ParameterA;//统一处理成会员中心的推荐码
                }

                var sd = dataService.AccountRegForVirtual(model);
                res.Code = sd.Code;
                // Data carries the registered UserId as a string, or null when the service result
                // has no data or no UserId.
                res.Data = sd?.Data?.UserId?.ToString();
                res.Msg = sd.Msg;
            }
            catch (Exception ex)
            {
                // The error message is the exception text plus the request JSON, tagged with this
                // method's name; the request is also logged as a login operation.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
                LogCommon.GetRequestJson(2, OperationType.Login, System.Reflection.MethodBase.GetCurrentMethod().Name, data.ToJson());
            }
            return res;
        }
        /// <summary>
        ///  敏感词检测
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResValueEntity<bool> IsContains(ReqContains data, RequestHead<ClientEntity> Client = null)
        {
            var returnVal = new ResValueEntity<bool>().Create();
            // A supplied Client replaces the shared client field; otherwise whatever the field
            // already holds is kept.
            if (Client != null)
            {
                client = Client;
            }
            // Data starts false so that a thrown exception or a detected hit both report false.
            returnVal.Data = false;
            try
            {
                // Empty content is treated as passing: Code is success and Data is true, and the
                // text is not sent for checking.
                if (data.Context.IsEmpty())
                {
                    returnVal.Code = EnumCode.成功;
                    returnVal.Data = true;
                    return returnVal;
                }

                bool b = AliyunApi.IsContains(data.Context);
                // A false result from AliyunApi.IsContains is treated as a hit: Data stays false
                // and Code is set to failure with a message asking the user to edit the text.
                if (!b)
                {
                    returnVal.Code = EnumCode.失败;
                    returnVal.Msg = "您提交的内容包含敏感词，请修改后重新提交";
                }
                else
                {
                    returnVal.Data = true;
                }
            }
            catch (Exception ex)
            {
                returnVal.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return returnVal;
        }
        /// <summary>
        /// 获取功能模块数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResFeatureChannel> GetFunctionalModuleData(ReqEntryModel data, RequestHead<ClientEntity> Client = null)
        {
            var returnVal = new ResEntity<ResFeatureChannel>().Create();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                List<ResFeatureChannel> dt = new List<ResFeatureChannel>();
                bool IsCache = true;
                // Cache entries are kept per customer, keyed by the method name and the user's
                // CustomerId.
                var redisKey = "ToolWcfService_AppCommon_" + System.Reflection.MethodBase.GetCurrentMethod().Name + "_" + user.CustomerId;
                if (IsCache)
                {
                    var list = redisCache.GetCache<List<ResFeatureChannel>>(redisKey);
                    if (list != null)
                    {
                        dt = list;
                    }
                }
                // On a cache miss or an empty cached list, the FunctionalModuleData array is read
                // from functionalmodule.json and cached for ten minutes, before any per-user
                // filtering.
                if (!dt.IsNotEmptyList())
                {
                    using (System.IO.StreamReader fs = System.IO.File.OpenText(System.Web.HttpContext.Current.Server.MapPath("~/XmlConfig/functionalmodule.json") ?? ""))
                    {
                        dt = ((JObject)JToken.ReadFrom(new JsonTextReader(fs)))["FunctionalModuleData"].ToObject<List<ResFeatureChannel>>();
                        if (IsCache)
                            redisCache.WriteCache(dt, redisKey, DateTime.Now.AddMinutes(10));
                    }
                }
                var ddd = Config.GetValue("Key20190517");
                var UserCenterUrl = Config.GetValue("UserCenterUrl");
                var ZJCenterUrl = Config.GetValue("ZJCenterUrl");
                // The InnerOpen settings gate restricted channels and module codes. Accounts,
                // channel keys and codes are tested with string Contains against the configured
                // text, so a substring of that text also matches.
                var InnerOpenMark = Config.GetValue("InnerOpenMark").ToBool();//是否开启部分会员无游戏厅功能
                var InnerAccounts = Config.GetValue("InnerAccounts").ToString();//针对指定账号
                var InnerOpen_ChannelKey = Config.GetValue("InnerOpen_ChannelKey").ToString();//针对指定账号
                var InnerOpen_FunctionalCode = Config.GetValue("InnerOpen_FunctionalCode").ToString(); //针对指定账号
                var LinkSuffix = Common.StoreCommon.GetLinkSuffix(client);
                // An empty link suffix aborts with an exception, which the catch turns into an
                // error response.
                if (LinkSuffix.Length == 0)
                {
                    throw new Exception("出错啦，请重试！");
                }

                var temp = new ResFeatureChannel();
                // When neither ChannelKey nor SpecialCode is given, or the list is empty, temp
                // stays a new empty ResFeatureChannel and is still returned as success.
                if (dt != null && dt.Count() > 0)
                {
                    if (!data.ChannelKey.IsEmpty() || !data.SpecialCode.IsEmpty())
                    {
                        // SpecialCode takes precedence over ChannelKey when both are set.
                        var channelKey = data.SpecialCode.IsEmpty() ? data.ChannelKey : data.SpecialCode;
                        temp = dt.Where(t => t.ChannelKey == (channelKey)).FirstOrDefault();
                        if (temp == null)
                        {
                            returnVal.Code = EnumCode.失败;
                            returnVal.Msg = "查无数据，请确认参数无误！";
                            return returnVal;
                        }

                        //游戏频道且游戏接口
                        if (InnerOpen_ChannelKey.Contains(temp.ChannelKey))
                        {
                            // For a configured restricted channel, when the mark is on and the
                            // user has no EnCode or it is not among InnerAccounts, the channel is
                            // returned at once with an empty module list.
                            if (InnerOpenMark)
                            {
                                if (user.EnCode.IsEmpty() || !InnerAccounts.Contains(user?.EnCode))
                                {
                                    temp.ModuleModelDatas = new List<ModuleModelData>();
                                    returnVal.Data = temp;
                                    returnVal.Code = EnumCode.成功;
                                    returnVal.Msg = "获取成功！";
                                    return returnVal;
                                }
                            }
                        }

                        List<ModuleModelData> ModuleModelDatas = new List<ModuleModelData>();
                        // Groups whose FunctionalMode is not 2 are kept unchanged; mode-2 groups
                        // are filtered entry by entry and dropped when nothing survives.
                        foreach (var item in temp.ModuleModelDatas)
                        {
                            //设置游戏（游戏页签下所有）
                            if (item.FunctionalMode == 2)
                            {
                                List<FunctionalModule> FunctionalModules = new List<FunctionalModule>();
                                int num = 0;
                                foreach (var item2 in item.FunctionalModules)
                                {
                                    // Restricted function codes are skipped for users outside
                                    // InnerAccounts while the mark is on.
                                    if (InnerOpenMark && item2.FunctionalCode.IsNotEmpty()
                                    && InnerOpen_FunctionalCode.Contains(item2.FunctionalCode)
                                    && (user.EnCode.IsEmpty() || !InnerAccounts.Contains(user.EnCode))
                                    )
                                    {
                                        continue;
                                    }
                                    if (item2 != null)
                                    {
                                        // Entries with PlusMark 1 are shown only to a user whose
                                        // PlusMark is 2.
                                        if (item2.PlusMark == 1 && (user == null || user.PlusMark != 2)) continue;
                                    }
                                    // Only entries with EnabledMark 1 are kept and counted.
                                    if (item2.EnabledMark == 1)
                                    {
                                        // Links are rebuilt only for mode-2 entries with a
                                        // non-empty FunctionalValue; such entries with an empty
                                        // value are dropped.
                                        if (item2.FunctionalMode == 2)
                                        {
                                            if (item2.FunctionalValue.IsEmpty()) continue;
                                            switch (item2.ModuleCode)
                                            {
                                                case "ShopGoldPriceLink":
                                                    // The gold price link is built from the
                                                    // wechatshopurl config value, the user's EnCode,
                                                    // AppShow and the configured ShopGoldPriceLink path,
                                                    // plus the suffix.
                                                    item2.FunctionalValue = Config.GetValue("wechatshopurl") + "/" + user?.EnCode + "/" + Config.GetValue("AppShow") + "/" + Config.GetValue("ShopGoldPriceLink") + "?" + LinkSuffix;
                                                    break;
                                                case "CustomerServiceLink":
                                                case "1":
                                                    // The base is UserCenterUrl when AppProjectId is 4
                                                    // and ZJCenterUrl otherwise, with no EnCode segment.
                                                    // For example, AppProjectId 4 and value "kf" give
                                                    // UserCenterUrl + "/kf?" + suffix.
                                                    item2.FunctionalValue = (item2.AppProjectId == 4 ? UserCenterUrl : ZJCenterUrl) + "/" + item2.FunctionalValue + "?" + LinkSuffix;
                                                    break;
                                                default:
                                                    // Other codes insert the user's EnCode between the
                                                    // chosen base URL and the stored path.
                                                    item2.FunctionalValue = (item2.AppProjectId == 4 ? UserCenterUrl : ZJCenterUrl) + "/" + user?.EnCode + "/" + item2.FunctionalValue + "?" + LinkSuffix;
                                                    break;
                                            }
                                        }
                                        num++;
                                        FunctionalModules.Add(item2);
                                        // The group's list is replaced with the kept entries each
                                        // time an entry is added, so it ends up holding only the
                                        // surviving entries.
                                        item.FunctionalModules = FunctionalModules;
                                    }
                                }
                                // A mode-2 group with no enabled entries left is omitted from the
                                // result.
                                if (num == 0) continue;
                            }
                            ModuleModelDatas.Add(item);
                        }

                        temp.ModuleModelDatas = ModuleModelDatas;
                    }
                }
                returnVal.Data = temp;
                returnVal.Code = EnumCode.成功;
                returnVal.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                // Any exception above, including a failed file read or a missing
                // FunctionalModuleData key, is reported with the request JSON appended.
                returnVal.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return returnVal;

        }
    }
}
