/*
 * Verifies the calling client, then runs per-customer edits for activity channels, app skins, skin
 * styles and theme colours. Most methods first call VerificationHelp().Verification() and store
 * the result in the shared client field, which TjCommon and ZJCommonInfo read afterwards. If its
 * Code is non-zero, they return its error at once. On success they delegate to BLL or ZJCommonInfo
 * calls, clear Redis keys that cached the old data, and record elapsed time in Costtime.
 * Exceptions are turned into res.Error tagged with the method name. Skin edits first give the
 * customer a private copy when the current skin is a system one.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Loger;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ClientService : IClientService
    {
        #region 预约店铺接口
        /// <summary>
        /// 编辑频道活动列表
        /// </summary>
        /// <returns></returns>
        public ResEntity EditChannelDetailList(ReqChannelDetailModels data)
        {
            ResEntity res = new ResEntity().Create();
            try
            {
                // The verification result replaces the shared client field, so every later helper
                // in this method acts for this caller; a non-zero Code means verification failed
                // and that error is returned unchanged.
                client = new ToolWcfService.Common.Help.VerificationHelp().Verification();
                if (client.Code != 0)
                {
                    res.Error(client);
                    return res;
                }
                // The user resolved from the verified client supplies the CustomerId that decides
                // below whether the channel may be edited and who owns any copy.
                var user = TjCommon.GetUser(client);
                if (!data.ResChannelDetailModels.IsNotEmptyList())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "数据不存在，未修改！";
                    return res;
                }

                // The ids are joined with commas into one JSON query, so ids "a" and "b" become
                // ChannelDetailIds "a,b" and a single call loads every stored detail.
                List<string> alist = data.ResChannelDetailModels.Select(t => t.ChannelDetailId).ToList();
                if (!alist.IsNotEmptyList())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "频道活动数据异常！";
                    return res;
                }
                StoreChannelDetailsBLL cdbll = new StoreChannelDetailsBLL();
                var channedList = cdbll.GetEntitiesByQuery(new { ChannelDetailIds = string.Join(",", alist) }.ToJson());

                // An empty result means none of the requested ids exist, so nothing is saved.
                if (!channedList.IsNotEmptyList())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "频道活动数据异常！";
                    return res;
                }
                // All requested details must share one channel; details from channels X and Y give
                // a distinct count of 2 and are refused, so one save touches one channel.
                List<string> channelList = channedList.Select(t => t.ActiveChannelId).Distinct().ToList();
                if (channelList.Count() != 1)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "编辑频道活动时频道只能有一个！";
                    return res;
                }

                StoreActiveChannelsBLL cabll = new StoreActiveChannelsBLL();
                var channelEnt = cabll.GetEntity(channelList[0]);
                if (channelEnt.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "活动频道数据异常！";
                    return res;
                }

                // A channel owned by another customer is refused, with the ids compared ignoring
                // case; a channel with an empty CustomerId passes and is handled as a shared
                // channel.
                if (channelEnt.CustomerId.IsNotEmpty() && !string.Equals(channelEnt.CustomerId, user.CustomerId, StringComparison.OrdinalIgnoreCase))
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "活动频道数据异常！";
                    return res;
                }
                ActiveChannelsEntity cnewEnt = new ActiveChannelsEntity();
                // cnewEnt starts as a field copy of the stored channel; for a shared channel it
                // then gets a fresh id and the caller as owner, so the edit lands on a new
                // customer-owned channel and the shared one is left as it was.
                CommonMethod.Mapper(channelEnt, ref cnewEnt);
                if (channelEnt.CustomerId.IsEmpty())
                {
                    cnewEnt.ActiveChannelId = Guid.NewGuid().ToString();
                    cnewEnt.CustomerId = user.CustomerId;
                    cnewEnt.CategoryId = (int)CategoryEnums.Advert;
                    cnewEnt.CreateUserId = user.CustomerId;
                    cnewEnt.CreateUserName = user.CustomerEnCode;
                }
                ChannelDetailsEntity cdEntity = new ChannelDetailsEntity();
                List<ChannelDetailsEntity> addlist = new List<ChannelDetailsEntity>();
                List<ChannelDetailsEntity> uplist = new List<ChannelDetailsEntity>();
                // SortCode renumbers details in request order from 1, and only matched details
                // take a number: for request [a, x, b] with x unknown, a gets 1 and b gets 2.
                int sortCode = 1;
                for (int i = 0; i < data.ResChannelDetailModels.Count(); i++)
                {
                    // Request items are matched to stored details by id; items with no stored
                    // match are skipped and never saved.
                    cdEntity = channedList.FirstOrDefault(t => t.ChannelDetailId == data.ResChannelDetailModels[i].ChannelDetailId);
                    if (cdEntity.IsEmpty() || cdEntity.ChannelDetailId.IsEmpty()) continue;
                    // Request values are copied onto the stored entity, so the saved row combines
                    // stored fields with what the client sent.
                    CommonMethod.Mapper(data.ResChannelDetailModels[i], ref cdEntity);
                    // For a shared channel each detail becomes a new row with a fresh id under the
                    // copied channel, enabled and not deleted; for an owned channel the existing
                    // row is only updated with its new sort order.
                    if (channelEnt.CustomerId.IsEmpty())
                    {
                        cdEntity.ActiveChannelId = cnewEnt.ActiveChannelId;
                        cdEntity.ChannelDetailId = Guid.NewGuid().ToString();
                        cdEntity.ActiveCategoryId = (int)CategoryEnums.Advert;
                        cdEntity.CreateDate = DateTime.Now;
                        cdEntity.CreateUserId = user.CustomerId;
                        cdEntity.CreateUserName = user.CustomerEnCode;
                        cdEntity.SortCode = sortCode;
                        cdEntity.EnabledMark = 1;
                        cdEntity.DeleteMark = 0;
                        addlist.Add(cdEntity);
                    }
                    else
                    {
                        cdEntity.SortCode = sortCode;
                        uplist.Add(cdEntity);
                    }
                    sortCode++;
                }
                // For an owned channel the existing channel id is passed with no channel entity,
                // so only the detail updates are written. For a shared channel an empty id and the
                // new channel entity are passed together with the detail rows to insert.
                cabll.SaveModel(channelEnt.CustomerId.IsNotEmpty() ? cnewEnt.ActiveChannelId : "", channelEnt.CustomerId.IsNotEmpty() ? null : cnewEnt, null, addlist, uplist, null);
                // The cached special-main list for this customer and channel code is removed so
                // the next read rebuilds it; this key has to match the one the reading code
                // builds.
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetSpecialMains_" + user.CustomerId + "_" + cnewEnt.ChannelCode);
                res.Code = EnumCode.Success;
                res.Msg = "操作成功！";
            }
            catch (System.Exception ex)
            {
                // The request payload is serialised into the error message so the failing input is
                // recorded with the method name.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }


        /// <summary>
        /// 获取预约门店列表
        /// </summary>
        /// <returns></returns>
        public ResEntity GetSpecialMainFatModelListApi()
        {
            ResEntity res = new ResEntity();
            // The raw WCF request message is read from OperationContext and deserialised into
            // ReqPreValuesModel; its appid selects the app main record.
            ReqPreValuesModel vlue = OperationContext.Current.RequestContext.RequestMessage.ToString().ToObject<ReqPreValuesModel>();
            // No Verification call comes first here; the shared client field is used as it
            // currently is.
            ResEntity<APPMainEntity> zjres = new ZJCommonInfo(client).GetAPPMainModel(vlue.appid, "");
            // On failure only the message is copied, and the response is returned without data.
            if (zjres.Code != EnumCode.Success)
            {
                res.Msg = zjres.Msg;
                return res;
            }
            string Code = zjres?.Data?.CustomerId;
            Account bll = new Account();
            // The CustomerId from the app record is used to log in, and the EnCode from that login
            // builds client.Data, so the following query runs as that app's customer.
            var loginres = bll.ZjPlusLogin(new ReqAccountPLUSInfo()
            {
                UserId = Code
            });
            client.Data = new ToolWcfService.Common.Help.VerificationHelp().ChekClient(loginres.Data.EnCode);
            // The query uses a fixed ChannelCode "1" and DataCategory 1.
            var modellist = GetSpecialMainFatModelList(new ReqSpecialMainModel()
            {
                ChannelCode = "1",
                DataCategory = 1
            });
            return res;
        }
        #endregion

        #region 皮肤样式
        /// <summary>
        /// 获取皮肤样式列表
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResAPPSkinStyleOutput> GetAPPSkinStyleList()
        {
            ResEntity<ResAPPSkinStyleOutput> res = new ResEntity<ResAPPSkinStyleOutput>();
            try
            {
                client = new ToolWcfService.Common.Help.VerificationHelp().Verification();
                if (client.Code != 0)
                {
                    res.Error(client);
                    return res;
                }
                // TimerStart and TimerEnd bracket the work, and their result is stored in
                // Costtime.
                var TimeStart = CommonHelper.TimerStart();
                res.Data = new ResAPPSkinStyleOutput();
                var modellist = new ZJCommonInfo(client).GetAPPSkinStyleList(client);
                // The null-conditional leaves StyleList null when the helper returns nothing,
                // instead of throwing.
                res.Data.StyleList = modellist?.Data;
                // IsBrand comes from the customer's group configuration, not from the style data.
                res.Data.IsBrand = new DataCenterV2().GetGroupConfigUser(client.Data.CustomerId);
                res.Costtime = CommonHelper.TimerEnd(TimeStart);
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:"), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取我的页面皮肤存储编号
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResAPPSkinStyleModel> GetAPPSkinStyleModel(ReqAPPSkinStyle data)
        {
            ResEntity<ResAPPSkinStyleModel> res = new ResEntity<ResAPPSkinStyleModel>();
            try
            {
                client = new ToolWcfService.Common.Help.VerificationHelp().Verification();
                if (client.Code != 0)
                {
                    res.Error(client);
                    return res;
                }
                var TimeStart = CommonHelper.TimerStart();
                // The helper's response replaces res entirely, and Costtime and the success
                // message are then set on that returned object.
                res = new ZJCommonInfo(client).GetAPPSkinStyleModels(client);
                res.Costtime = CommonHelper.TimerEnd(TimeStart);
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 保存样式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<bool> SaveAPPSkinStyle(ReqSaveAPPSkinStyle data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>();
            try
            {
                client = new ToolWcfService.Common.Help.VerificationHelp().Verification();
                if (client.Code != 0)
                {
                    res.Error(client);
                    return res;
                }

                var TimeStart = CommonHelper.TimerStart();

                // The helper's result becomes the response, and the two cache entries below are
                // cleared only after the save call returns without throwing.
                res = new ZJCommonInfo(client).SaveAPPSkinStyle(data, client);

                // Two caches depend on the skin style, one for style models and one for the index
                // general-category data, and both are keyed by CustomerEnCode; each key must match
                // the string its reader builds.
                string cachName = "ToolWcfService_ZJCommonInfo_GetAPPSkinStyleModels_" + client.Data.CustomerEnCode;
                redisCache.RemoveCache(cachName);
                var skyCacheKey = $"ToolWcfService_ZJDataInfoV2_GetIndexGeneralCategoryModelV2_:{client.Data?.CustomerEnCode}_2_2_12";
                redisCache.RemoveCache(skyCacheKey);
                res.Costtime = CommonHelper.TimerEnd(TimeStart);
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 更改使用样式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<bool> UpdateAPPSkinStyle(ReqUpdateAPPSkinStyle data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>();
            try
            {
                client = new ToolWcfService.Common.Help.VerificationHelp().Verification();
                if (client.Code != 0)
                {
                    res.Error(client);
                    return res;
                }
                var TimeStart = CommonHelper.TimerStart();

                ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                //获取皮肤
                ResCommonAPPSkin resSkin = zJCommonInfo.GetResCustomerAPPSkin(new { CustomerId = client.Data.CustomerId }.ToJson(), client, true);
                //获取默认皮肤
                if (resSkin.SystemMark == 1)
                {
                    // When the customer's current skin is a system skin (SystemMark 1), a skin is
                    // inserted from it and the returned code is passed to ChangeAPPSkin. This
                    // happens before the style update, so the update applies to that inserted
                    // skin.
                    var resAppStyleCode = zJCommonInfo.InsertAppSkin(resSkin.APPSkinId, null);
                    AccountSearch accountsearch = new AccountSearch();
                    accountsearch.SearchString = resAppStyleCode;
                    zJCommonInfo.ChangeAPPSkin(accountsearch);
                }
                // The chosen StyleId is stored against the customer, and the same two caches as in
                // the save are then cleared.
                new CommonAPPSkinDetailBLL().UpdateAPPSkinStyleInfo(client.Data.CustomerId, data.StyleId);
                //清除缓存
                string cachName = "ToolWcfService_ZJCommonInfo_GetAPPSkinStyleModels_" + client.Data.CustomerEnCode;
                redisCache.RemoveCache(cachName);
                var skyCacheKey = $"ToolWcfService_ZJDataInfoV2_GetIndexGeneralCategoryModelV2_:{client.Data?.CustomerEnCode}_2_2_12";
                redisCache.RemoveCache(skyCacheKey);
                res.Costtime = CommonHelper.TimerEnd(TimeStart);
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }



        /// <summary>
        /// 恢复默认
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<bool> RecoveryDefault(ReqRecoveryDefault data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>();
            try
            {
                client = new ToolWcfService.Common.Help.VerificationHelp().Verification();
                if (client.Code != 0)
                {
                    res.Error(client);
                    return res;
                }
                var TimeStart = CommonHelper.TimerStart();
                StoreSkinParamSettingBLL bll = new StoreSkinParamSettingBLL();
                // The reset is only a deletion of the customer's stored settings for this style;
                // nothing is written in their place and no cache is cleared here.
                bll.DeleteEntityByCustomerId(client.Data.CustomerId, data.StyleId);
                res.Msg = "操作成功！";
                res.Costtime = CommonHelper.TimerEnd(TimeStart);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:"), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion

        /// <summary>
        /// 主题颜色
        /// </summary>
        /// <returns></returns>
        public ResEntity<ThemeColorOutput> GetThemeColorList()
        {
            ResEntity<ThemeColorOutput> res = new ResEntity<ThemeColorOutput>();
            try
            {
                client = new ToolWcfService.Common.Help.VerificationHelp().Verification();
                if (client.Code != 0)
                {
                    res.Error(client);
                    return res;
                }
                var TimeStart = CommonHelper.TimerStart();
                //获取皮肤
                ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                // Unlike the update methods, this call passes an empty query and false. The
                // returned skin's id and SystemMark go to InsertAppStyle, whose code is the
                // SearchValue for loading skin details, filtered to ScenesId equal to the
                // APPSkinStyleInfo name.
                ResCommonAPPSkin resSkin = zJCommonInfo.GetResCustomerAPPSkin(new { }.ToJson(), client, false);
                var AppStyleCode = zJCommonInfo.InsertAppStyle(resSkin.APPSkinId, resSkin.SystemMark);

                //获取主题颜色列表
                List<ResCommonAPPSkinDetail> skinDetail = new CommonAPPSkinDetailBLL().GetResAPPSkins(null, new { SearchValue = AppStyleCode }.ToJson()).Where(t => t.ScenesId == ThemeColorEnums.APPSkinStyleInfo.ToString()).ToList();

                // The colour options come from one fixed common-config id and are ordered by
                // SortCode, which sets their display order.
                var PropMsgList = new StoreCommonConfigDetailBLL().GetList(new { CommonConfigId = "4FD97C6D-10C0-4D3D-9D71-F51C90C7AAC9" }.ToJson()).OrderBy(n => n.SortCode).ToList();

                ThemeColorOutput data = new ThemeColorOutput();

                data.IsBrand = new DataCenterV2().GetGroupConfigUser(client.Data.CustomerId);
                // DefaultValue is ValueA of the first matching skin detail. With no match,
                // FirstOrDefault returns null, the access throws, and the catch block returns the
                // error.
                data.DefaultValue = skinDetail.FirstOrDefault().ValueA;
                data.ThemeColorList = new List<ParamValueModel<ThemeColorModel>>();
                foreach (var item in PropMsgList)
                {
                    ParamValueModel<ThemeColorModel> msg = new ParamValueModel<ThemeColorModel>();
                    msg.Id = item.ParameterCode;
                    msg.Lable = item.ParameterName;
                    // Each ParameterValue is a JSON string deserialised into ThemeColorModel,
                    // while ParameterCode and ParameterName become the option's Id and label.
                    msg.Value = item.ParameterValue.ToObject<ThemeColorModel>();
                    data.ThemeColorList.Add(msg);
                }

                res.Data = data;
                res.Costtime = CommonHelper.TimerEnd(TimeStart);
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:"), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 更改主题颜色
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<bool> UpdateThemeColor(ReqUpdateThemeColor data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>();
            try
            {
                client = new ToolWcfService.Common.Help.VerificationHelp().Verification();
                if (client.Code != 0)
                {
                    res.Error(client);
                    return res;
                }
                var TimeStart = CommonHelper.TimerStart();

                ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                //获取皮肤
                ResCommonAPPSkin resSkin = zJCommonInfo.GetResCustomerAPPSkin(new { CustomerId = client.Data.CustomerId }.ToJson(), client, true);
                //获取默认皮肤
                if (resSkin.SystemMark == 1)
                {
                    // As with the style update, a system skin is first turned into an inserted
                    // skin that ChangeAPPSkin switches to, and only then is the colour written.
                    var resAppStyleCode = zJCommonInfo.InsertAppSkin(resSkin.APPSkinId, null);
                    AccountSearch accountsearch = new AccountSearch();
                    accountsearch.SearchString = resAppStyleCode;
                    zJCommonInfo.ChangeAPPSkin(accountsearch);
                }
                // Data carries the bool returned by the BLL update, so a false result still
                // arrives with the success message.
                res.Data = new CommonAPPSkinDetailBLL().UpdateThemeColor(client.Data.CustomerId, data.ThemeColorCode);
                res.Costtime = CommonHelper.TimerEnd(TimeStart);
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 恢复默认
        /// </summary>
        /// <returns></returns>
        public ResValueEntity<string> ShopTipsRecoveryDefault()
        {
            ResValueEntity<string> res = new ResValueEntity<string>();
            try
            {
                client = new ToolWcfService.Common.Help.VerificationHelp().Verification();
                if (client.Code != 0)
                {
                    res.Error(client);
                    return res;
                }
                var TimeStart = CommonHelper.TimerStart();
                StoreCommonConfigDetailBLL bll = new StoreCommonConfigDetailBLL();
                // The default sign background is read from a fixed config id using the
                // StoreSignBackGroundImg enum name. Only its ParameterValue is returned and no
                // stored customer setting is changed; a missing entry throws into the catch block.
                var modellist = bll.GetEntity("E8022079-BB9A-43D4-9711-223A23691F74",ThemeColorEnums.StoreSignBackGroundImg.ToString());
                res.Data = modellist.ParameterValue;
                res.Costtime = CommonHelper.TimerEnd(TimeStart);
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:"), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
    }
}
