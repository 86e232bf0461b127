/*
 * Serves a customer's store notices and the choice of app skin. Each operation first stores the
 * verification result in the instance field client and, if it failed, returns that result as the
 * error. Otherwise it works only on data owned by client.Data.CustomerId. Notice reads can be
 * served from a per-customer cache entry keyed by CustomerId, and the notice save and delete
 * operations remove that entry so the next read reloads. ChangeAPPSkin removes a skin cache entry
 * keyed by CustomerEnCode instead. Exceptions become error responses that carry the method name
 * and the request serialized as JSON.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Cache.Redis;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using static TALBEREN.Application.ToolWcfService.Common.LogCommon;
namespace TALBEREN.Application.ToolWcfService
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public partial class ClientService : IClientService
    {
        /// <summary>
        /// Verification result shared by calls on this service instance. Most methods overwrite it
        /// on entry, while GetCustomerAPPSkin and ChangeAPPSkin verify only when it is still null
        /// and otherwise reuse the stored value.
        /// </summary>
        RequestHead<ClientEntity> client;
        public void DoWork()
        {
        }
        #region 商家商城公告
        /// <summary>
        /// 获取商家商城公告
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResClientNotice>> GetClientNotices(ReqPagingData data)
        {
            ResListEntity<List<ResClientNotice>> res = new ResListEntity<List<ResClientNotice>>();
            client = new VerificationHelp().Verification();
            if (client.Code != ResultCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // data?.Pagination gives null for a missing request, so ComparePage still runs
                // instead of throwing; its result also decides whether caching applies below.
                Pagination pagination = ConvertObject.ComparePage(data?.Pagination);
                ClientEntity clientV = client.Data;
                bool IsCache = true;
                var fieldValue = new { CustomerId = clientV.CustomerId }.ToJson();
                // Caching is used only when the app id is 2 and no pagination was produced,
                // because one key per customer holds a single unpaged list. App 2 also filters on
                // DateMark = 1, while any other app id always queries live with only the customer
                // filter.
                if (Common.StoreCommon.GetCurrAppId(client) == 2)
                {
                    fieldValue = new { CustomerId = clientV.CustomerId, DateMark = 1 }.ToJson();
                    IsCache = pagination == null;
                }
                else
                {
                    IsCache = false;
                    fieldValue = new { CustomerId = clientV.CustomerId }.ToJson();
                }

                string Key = "";
                // The key depends only on CustomerId and must match the strings that
                // AddClientNotice and StateInvalidNotice remove.
                Key = "ToolWcfService_ClientService_ClientNotice_" + clientV.CustomerId;

                if (IsCache == true)
                {
                    // A cache hit returns the stored response object as it is and skips the query.
                    ResListEntity<List<ResClientNotice>> cache = redisCache.GetCache<ResListEntity<List<ResClientNotice>>>(Key);
                    if (cache != null)
                        return cache;
                }

                var dt = new StoreClientNoticeBLL().GetClientNotices(fieldValue, pagination).ToList();
                res.Data = dt;
                // RecordCount is the number of rows this call returned, not a separately queried
                // total.
                res.RecordCount = dt.Count();

                if (IsCache == true)
                {
                    // The entry expires after LongDataExpireTime minutes read from configuration.
                    // For example, a value of 30 keeps it for thirty minutes unless a notice
                    // change removes it sooner.
                    redisCache.WriteCache(res, Key, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        /// <summary>
        /// 新增/编辑
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity AddClientNotice(ReqClientNotice data)
        {
            ResEntity res = new ResEntity();
            // IsLog is compared as the string "true". When it matches, the raw request is logged
            // under this method's name before verification runs.
            if (IsLog == "true")
            {
                GetRequestJson((int)OperationType.WebService, Learun.Util.Operat.OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            client = new VerificationHelp().Verification();
            if (client.Code != ResultCode.Success)
            {
                res.Error(client);
                return res;
            }
            ClientNoticeEntity entity = new ClientNoticeEntity();
            try
            {
                // A null request skips all work and returns the default response.
                if (data != null)
                {
                    var zj = new ZJCommonInfo(client);
                    // Name, SubName and Notice are joined with commas into one text, so a single
                    // sensitive-word check covers all three fields.
                    ReqContains searchData = new ReqContains() { Context = data?.Name + "," + data?.SubName + ',' + data?.Notice };
                    var checkSensitive = zj.IsContains(searchData);
                    // The request is rejected only when the check gives both a false Data and a
                    // non-success code, and the check's message is passed back to the caller.
                    if (checkSensitive.Data.ToBool() == false && checkSensitive.Code != ResultCode.Success)
                    {
                        res.Code = ResultCode.Failed;
                        res.Msg = checkSensitive.Msg;
                        return res;
                    }
                    // An empty NoticeId means create; otherwise the existing notice is loaded,
                    // checked for ownership and updated.
                    if (data.NoticeId.IsEmpty())
                    {
                        CommonMethod.Mapper(data, ref entity);
                        entity.StoreCustomerId = client.Data.CustomerId;
                        entity.NoticeId = Guid.NewGuid().ToString();
                        entity.CategoryId = "1";
                        // A new notice gets a fresh GUID id and category "1". Its Name is
                        // overwritten with the current local time as yyyyMMddHHmmss digits, so any
                        // name the client sent is replaced.
                        entity.Name = DateTime.Now.ToString("yyyyMMddHHmmss");
                        CommonMethod.Create(client.Data, ref entity, true);
                        if (entity.DateMark == 1)
                        {
                            // With DateMark 1 the end date moves to 23:59 of its own day. For an
                            // EndDate of 10:00, Date gives that midnight, AddDays(1) gives the
                            // next midnight, and AddMinutes(-1) gives 23:59 of the original day.
                            // EndDate must have a value here.
                            entity.EndDate = entity.EndDate.Value.Date.AddDays(1).AddMinutes(-1);
                        }
                        new CommonNaturalBLL<ClientNoticeEntity>().SaveEntity(entity);
                    }
                    else
                    {
                        entity = new StoreClientNoticeBLL().GetEntity(data.NoticeId);
                        // A notice that belongs to another customer gets the same "not found"
                        // answer as a missing one.
                        if (entity == null || entity.StoreCustomerId != client.Data.CustomerId)
                        {
                            res.Msg = "数据不存在!";
                            res.Code = ResultCode.Failed;
                            return res;
                        }
                        // Request fields are mapped over the loaded entity before Modify records
                        // the edit, so the same end-of-day adjustment applies to the mapped
                        // EndDate.
                        CommonMethod.Mapper(data, ref entity);
                        CommonMethod.Modify(client.Data, ref entity);
                        if (entity.DateMark == 1)
                        {
                            entity.EndDate = entity.EndDate.Value.Date.AddDays(1).AddMinutes(-1);
                        }
                        new CommonNaturalBLL<ClientNoticeEntity>().SaveEntity(entity, data.NoticeId);
                    }
                    // Removing this customer's notice cache entry makes the next GetClientNotices
                    // call reload from the store.
                    redisCache.RemoveCache("ToolWcfService_ClientService_ClientNotice_" + entity.StoreCustomerId);
                }

            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        /// <summary>
        /// 删除商家商城公告
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity StateInvalidNotice(AccountSearch data)
        {
            ResEntity res = new ResEntity();
            if (IsLog == "true")
            {
                GetRequestJson((int)OperationType.WebService, Learun.Util.Operat.OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            client = new VerificationHelp().Verification();
            if (client.Code != ResultCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // SearchString carries the id of the notice to delete.
                if (data.SearchString.IsEmpty())
                {
                    res.Msg = "参数错误!";
                    res.Code = ResultCode.Failed;
                    return res;
                }
                var entity = new StoreClientNoticeBLL().GetEntity(data.SearchString);
                if (entity == null || entity.StoreCustomerId != client.Data.CustomerId)
                {
                    res.Msg = "数据不存在!";
                    res.Code = ResultCode.Failed;
                    return res;
                }
                // The delete is soft: the row stays but is marked deleted and disabled, then saved
                // under its own NoticeId.
                entity.DeleteMark = 1;
                entity.EnabledMark = 0;
                CommonMethod.Modify(client, ref entity);
                new CommonNaturalBLL<ClientNoticeEntity>().SaveEntity(entity, entity.NoticeId);
                redisCache.RemoveCache("ToolWcfService_ClientService_ClientNotice_" + entity.StoreCustomerId);
                res.Code = ResultCode.Success;
                res.Msg = "删除成功";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion

        #region 客户皮肤管理
        public ResEntity<ResCommonAPPSkin> GetCustomerAPPSkin(ReqAPPSkinModel data)
        {
            ResEntity<ResCommonAPPSkin> responseModel = new ResEntity<ResCommonAPPSkin>();

            // If an earlier call on this instance has already set client, that result is reused
            // without verifying again.
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != ResultCode.Success)
            {
                responseModel.Error(client);
                return responseModel;
            }
            try
            {
                ResCommonAPPSkin result = new ResCommonAPPSkin();
                ZJCommonInfo bllCommonInfo = new ZJCommonInfo(client);
                // Loads the customer's skin. A null result skips detail loading and is still
                // returned as Data with a success code.
                result = bllCommonInfo.GetResCustomerAPPSkin(new { CustomerId = client.Data.CustomerId }.ToJson(), client, true);
                if (result != null)
                {
                    var whereModelValue = "";
                    // Both branches build the same filter on the skin's APPSkinId.
                    if (data?.ScenesIds?.Count > 0)
                    {
                        whereModelValue = new { APPSkinId = result.APPSkinId }.ToJson();
                    }
                    else
                    {
                        whereModelValue = new { APPSkinId = result?.APPSkinId }.ToJson();
                    }

                    // Details are sorted by SortCode before any scene filtering, so the returned
                    // list keeps SortCode order.
                    var resCommonAPPSkinDetails = bllCommonInfo.GetResAPPSkinDetails(null, whereModelValue, null).OrderBy(t => t.SortCode).ToList();
                    if (resCommonAPPSkinDetails.IsNotEmptyList())
                    {
                        // When the request lists scene ids, only details whose ScenesId appears in
                        // that list are kept.
                        if (data.ScenesIds.IsNotEmptyList())
                        {
                            resCommonAPPSkinDetails = resCommonAPPSkinDetails.Where(t => data.ScenesIds.Contains(t.ScenesId)).ToList();
                        }

                        // SensitiveBand is a comma-separated configuration list with empty entries
                        // dropped. If it is missing or empty, no masking happens.
                        var SensitiveBand = Config.GetValue("SensitiveBand")?.Split(',').Where(t => t != "");
                        if (resCommonAPPSkinDetails.IsNotEmptyList())
                        {
                            foreach (var item in resCommonAPPSkinDetails)
                            {
                                string reMarkWord = "";
                                // When CheckSensitiveList returns false, every occurrence of the
                                // word passed back through reMarkWord is replaced with three
                                // asterisks in ValueB. ValueC is checked and masked the same way.
                                if (SensitiveBand.IsNotEmptyList() && TjCommon.CheckSensitiveList(SensitiveBand, item.ValueB, ref reMarkWord) == false)
                                {
                                    item.ValueB = item.ValueB.Replace(reMarkWord, "***");
                                }
                                if (SensitiveBand.IsNotEmptyList() && TjCommon.CheckSensitiveList(SensitiveBand, item.ValueC, ref reMarkWord) == false)
                                {
                                    item.ValueC = item.ValueC.Replace(reMarkWord, "***");
                                }
                                // For the BrandInfo scene, BrandMark comes from IsUserEditConfig
                                // for this customer, the brand customization config type and this
                                // detail's id. An empty SkinValue is then filled from a stored
                                // configuration entry.
                                if (item.ScenesId == "BrandInfo")
                                {
                                    item.BrandMark = new StoreGroupConfigBLL().IsUserEditConfig(client.Data.CustomerId, (int)ConfigType.品牌定制, item.APPSkinDetailId);
                                    //非空默认值反显处理
                                    if (item.SkinValue.IsEmpty())
                                    {
                                        //查询水印字段默认值给予反显
                                        var config = new StoreCommonConfigDetailBLL().GetEntity("E8022079-BB9A-43D4-9711-223A23691F74", "StoreSignBackGroundImg");
                                        // SkinValue takes the entry's ParameterValue, or null if
                                        // no entry is found.
                                        item.SkinValue = config?.ParameterValue;
                                    }
                                }
                            }
                        }
                    }

                    // The filtered and masked list replaces the details on the returned skin.
                    result.ResCommonAPPSkinDetails = resCommonAPPSkinDetails;
                }
                responseModel.Data = result;
                responseModel.Code = ResultCode.Success;
                responseModel.Msg = "获取成功";
                return responseModel;
            }
            catch (Exception ex)
            {
                responseModel.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return responseModel;
        }
        public ResListEntity<List<ResCommonAPPSkin>> GetAllAPPSkins(AccountSearch data)
        {
            ResListEntity<List<ResCommonAPPSkin>> res = new ResListEntity<List<ResCommonAPPSkin>>();
            client = new VerificationHelp().Verification();
            if (client.Code != ResultCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Lists the skins returned for this customer's id.
                var list = new CommonAPPSkinBLL().GetResAPPSkins(new { CustomerId = client.Data.CustomerId }.ToJson()).ToList();
                // Details are attached to the first skin only, either when SearchString is
                // non-empty or when exactly one skin exists. SearchString does not choose which
                // skin; with several skins and no SearchString, no details are loaded.
                if (!data.SearchString.IsEmpty() || list.Count() == 1)
                {
                    var model = list.First();
                    var resCommonAPPSkinDetails = new ZJCommonInfo(client).GetResAPPSkinDetails(null, new { APPSkinId = model.APPSkinId }.ToJson(), null).OrderBy(t => t.SortCode).ToList();
                    model.ResCommonAPPSkinDetails = resCommonAPPSkinDetails;
                }
                res.Data = list;
                res.RecordCount = list.Count();
                return res;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        /// <summary>
        /// 修改皮肤关联
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResCommonAPPSkin> ChangeAPPSkin(AccountSearch data)
        {
            ResEntity<ResCommonAPPSkin> responseModel = new ResEntity<ResCommonAPPSkin>().Create();
            if (IsLog == "true")
            {
                GetRequestJson((int)OperationType.WebService, Learun.Util.Operat.OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != ResultCode.Success)
            {
                responseModel.Error(client);
                return responseModel;
            }
            try
            {
                var linkBLL = new CommonAPPSkinLinkBLL();
                // SearchString is the id of the skin to assign. A null request or an unknown id
                // returns a failure before any link is read or written.
                var appSkinEntity = new CommonAPPSkinBLL().GetEntity(data?.SearchString);
                if (appSkinEntity == null || data == null)
                {
                    responseModel.Code = ResultCode.Failed;
                    responseModel.Msg = "皮肤数据不存在，请确认数据无误";
                    return responseModel;
                }
                // Only the customer's first enabled link is used. It is updated in place if it
                // exists; otherwise a new link is created.
                var linkEntity = linkBLL.GetEntityByField(t => t.StoreCustomerId == client.Data.CustomerId && t.EnabledMark == 1).FirstOrDefault();
                if (linkEntity != null)
                {
                    // Choosing the skin that is already linked returns success with null Data and
                    // leaves the cache untouched.
                    if (linkEntity.APPSkinId == data.SearchString)
                    {
                        //没有变化，不进行操作
                        responseModel.Code = ResultCode.Success;
                        responseModel.Msg = "修改完成";
                        responseModel.Data = null;
                        return responseModel;
                    }
                    else
                    {
                        //修改
                        linkEntity.APPSkinId = data.SearchString;
                        // DeleteMark is reset to 0 so the updated link is not treated as deleted.
                        linkEntity.DeleteMark = 0;
                        CommonMethod.Modify(client.Data, ref linkEntity);
                        new CommonNaturalBLL<CommonAPPSkinLinkEntity>().SaveEntity(linkEntity, linkEntity.APPSkinLinkId);
                        responseModel.Code = ResultCode.Success;
                        responseModel.Msg = "修改完成";
                        // This change is logged whatever the IsLog setting is, with a note naming
                        // the new skin id.
                        GetRequestJson((int)OperationType.WebService, Learun.Util.Operat.OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "update APPSkinId to " + data.SearchString);
                    }
                }
                else
                {
                    var model = new CommonAPPSkinLinkEntity()
                    {
                        StoreCustomerId = client.Data.CustomerId,
                        APPSkinId = data.SearchString,
                    };
                    CommonMethod.Create(client.Data, ref model, true);
                    // The id is set after Create, so this GUID replaces any id that Create
                    // assigned.
                    model.APPSkinLinkId = Guid.NewGuid().ToString();
                    new CommonNaturalBLL<CommonAPPSkinLinkEntity>().SaveEntity(model);
                    GetRequestJson((int)OperationType.WebService, Learun.Util.Operat.OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, model.ToJson(), "关联 APPSkinId to " + data.SearchString);
                }
                var logicModel = new ResCommonAPPSkin();
                // The response carries the chosen skin, mapped from the skin entity rather than
                // from the link.
                CommonMethod.Mapper(appSkinEntity, ref logicModel);
                responseModel.Data = logicModel;
                // Both the update and create paths drop the skin cache entry for this customer.
                // Its key uses CustomerEnCode, unlike the notice keys, which use CustomerId.
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetResCustomerAPPSkin_" + client.Data.CustomerEnCode);
            }
            catch (Exception ex)
            {
                responseModel.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return responseModel;
        }
        #endregion
    }
}
