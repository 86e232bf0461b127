/*
 * Three service operations handle app skins for the verified customer: updating a whole skin with
 * its details, reading a skin's detail rows, and batch-saving detail rows. Each operation first
 * verifies the caller and stores the result in the shared client field. Later calls read the
 * customer from that field, so verification must come before them. Text is screened by a content
 * check and a sensitive-brand check before anything is saved. After a write, the affected Redis
 * cache keys are removed so later reads rebuild from stored data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Util;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util.Common;
using Learun.Util.Operat;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ClientService : IClientService
    {
        /// <summary>
        /// Updates a skin and its detail rows. If the stored skin is a system skin, the changes go
        /// into a new personalised copy and the system skin is left alone. The response comes from
        /// ChangeAPPSkin for the saved skin id.
        /// </summary>
        public ResEntity<ResCommonAPPSkin> UpdateAPPSkin(ReqCommonAPPSkin data)
        {
            var res = new ResEntity<ResCommonAPPSkin>();
            // Request logging is switched on by the string "true" only; any other value, including
            // "True", skips the log.
            if (IsLog == "true")
            {
                LogCommon.GetRequestJson((int)ClienType.WisdomStoreWcfService, OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson());
            }
            // Sets the instance-level client that the content check, the customer lookup and the
            // create and modify stamping calls below all read, so it must run before them.
            this.client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {

                CommonAPPSkinBLL bll = new CommonAPPSkinBLL();
                CommonAPPSkinLinkBLL linkBll = new CommonAPPSkinLinkBLL();
                if (data.IsEmpty() || data.APPSkinId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "皮肤数据不存在";
                    return res;
                }
                // A missing skin falls through to the failure message after the if block rather
                // than throwing.
                CommonAPPSkinEntity model = bll.GetEntity(data?.APPSkinId);//查询部件数据是否存在
                if (model != null && data != null)
                {
                    model.GlobalBackground = model.GlobalBackground?.Replace("skin-assets.oss.example", "img.example");
                    // Serialises the ValueB of every detail except the style row into a JSON
                    // array, which is the text sent to the content check.
                    var idsJson = data?.ResCommonAPPSkinDetails?.Where(p => p.ScenesId != "APPSkinStyleInfo").Select(p => p.ValueB).ToJson();
                    var isChange = new ZJCommonInfo(client).IsContains(new ReqContains { Context = idsJson});
                    // Stops only when the check both returns a false Data and a non-success code;
                    // a success code lets the update continue even if Data is false.
                    if (!isChange.Data.ToBool() && isChange.Code != EnumCode.Success)
                    {
                        res.Code = EnumCode.Fail;
                        res.Msg = isChange.Msg;
                        return res;
                    }
                    // For the brand row, ValueB and ValueC are each tested against the
                    // comma-separated SensitiveBand config list, and either one failing rejects
                    // the whole update.
                    var isbrand = data?.ResCommonAPPSkinDetails?.FirstOrDefault(p => p.ScenesId == "BrandInfo");
                    if (isbrand != null)
                    {
                        var SensitiveBand = Config.GetValue("SensitiveBand")?.Split(',');
                        string message = "";
                        if (!TjCommon.CheckSensitiveList(SensitiveBand, isbrand.ValueB, ref message))
                        {
                            res.Msg = "平台暂不支持该品牌信息配置，敬请谅解!";
                            res.Code = EnumCode.Fail;
                            return res;
                        }
                        if (!TjCommon.CheckSensitiveList(SensitiveBand, isbrand.ValueC, ref message))
                        {
                            res.Msg = "平台暂不支持该品牌信息配置，敬请谅解!";
                            res.Code = EnumCode.Fail;
                            return res;
                        }
                    }

                    // Captures the stored SystemMark before the mapper overwrites the model with
                    // request values. The later steps use this saved value to tell whether the
                    // skin being edited was a system skin.
                    int model_UseMode = model.SystemMark.ToInt();
                    CommonMethod.Mapper(data, ref model);//修改数据
                    var oldbs = model.SystemMark;
                    // SystemMark 1 here means the skin should be saved as a new personalised skin
                    // with UseMode 2 and SystemMark 0, created for the current customer.
                    if (oldbs == 1)
                    {
                        model.SystemMark = 0;
                        model.UseMode = 2;//上传皮肤只会为个性化
                        CommonMethod.Create(client.Data, ref model, true);
                        model.Create();//新建皮肤
                    }
                    // Read after the create step, so if Create assigned a new id it is this id
                    // that every detail row is attached to.
                    var APPSkinId = model.APPSkinId;//皮肤ID
                    var custmer = TjCommon.GetUser(client);
                    List<CommonAPPSkinDetailEntity> detaiEntities = new List<CommonAPPSkinDetailEntity>();
                    // Loads the skin's current detail rows so that each incoming row can start
                    // from the stored row with the same ScenesId.
                    var detailmodels = new CommonAPPSkinDetailBLL().GetList(new q<string>(data?.APPSkinId).ToJson()).ToList();//之前皮肤数据--用来判断是否是重谦皮肤信息
                    if (data.ResCommonAPPSkinDetails.IsNotEmptyList())
                    {
                        foreach (var item in data.ResCommonAPPSkinDetails)
                        {
                            if (item.ScenesId.IsEmpty())
                            {
                                res.Msg = "请求参数异常，请退出重试!";
                                res.Code = EnumCode.Fail;
                                return res;
                            }
                            CommonAPPSkinDetailEntity detailEntity = new CommonAPPSkinDetailEntity();
                            // Starting from the stored row and then overlaying the request means
                            // fields the request leaves unset keep their stored values. This
                            // assumes the mapper skips unset values.
                            var olddetail= detailmodels.FirstOrDefault(p => p.ScenesId == item.ScenesId);
                            if (olddetail!=null)
                            {
                                CommonMethod.Mapper(olddetail, ref detailEntity);
                            }
                            CommonMethod.Mapper(item, ref detailEntity);
                            // When the customer's group configuration locks the brand, any change
                            // to ValueA through ValueD of an existing brand row rejects the
                            // update.
                            if (olddetail != null && new StoreGroupConfigBLL().IsUserEditConfig(client.Data.CustomerId, 1, "") && item.ScenesId == "BrandInfo")
                            {
                                if (olddetail.ValueA != detailEntity.ValueA || olddetail.ValueB != detailEntity.ValueB || olddetail.ValueC != detailEntity.ValueC ||
                                    olddetail.ValueD != detailEntity.ValueD)
                                {
                                    res.Msg = "固定品牌设置，不可修改!";
                                    res.Code = EnumCode.Fail;
                                    return res;
                                }
                            }
                            if (item.ScenesId == "APPSkinStyleInfo")
                            {
                                // A style row change also removes the customer's cached style
                                // models for this skin.
                                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetAPPSkinStyleModels_{custmer.CustomerEnCode}_{model.APPSkinId}");

                            }
                            // Asset URLs in all five value fields have the storage host replaced
                            // with the image host; null fields stay null.
                            detailEntity.SkinValue = detailEntity.SkinValue?.Replace("skin-assets.oss.example", "img.example");
                            detailEntity.ValueA = detailEntity.ValueA?.Replace("skin-assets.oss.example", "img.example");
                            detailEntity.ValueB = detailEntity.ValueB?.Replace("skin-assets.oss.example", "img.example");
                            detailEntity.ValueC = detailEntity.ValueC?.Replace("skin-assets.oss.example", "img.example");
                            detailEntity.ValueD = detailEntity.ValueD?.Replace("skin-assets.oss.example", "img.example");
                            // Rows copied from a system skin are stamped as newly created and have
                            // their id cleared, so they are saved as new rows. Other rows are
                            // stamped as modified.
                            if (model_UseMode == 1)
                            {
                                CommonMethod.Create(client.Data, ref detailEntity, false);
                                detailEntity.APPSkinDetailId = "";
                            }
                            else
                            {
                                CommonMethod.Modify(client.Data, ref detailEntity);
                            }
                            detailEntity.APPSkinId = APPSkinId;
                            detaiEntities.Add(detailEntity);
                        }
                        if (model_UseMode == 1)
                        {
                            if (APPSkinId != data?.APPSkinId)
                            {
                                //如果是新皮肤 新皮肤明细加上自定义的详情
                                if (detaiEntities.Count() != detailmodels.Count())
                                {
                                    var existsIds = data.ResCommonAPPSkinDetails.Select(p => p.APPSkinDetailId);//已有的id
                                    var oldmodels = detailmodels.Where(p => !existsIds.Contains(p.APPSkinDetailId)).ToList();
                                    foreach (var item in oldmodels)
                                    {
                                        CommonAPPSkinDetailEntity detailEntity = new CommonAPPSkinDetailEntity();
                                        CommonMethod.Mapper(item, ref detailEntity);
                                        CommonMethod.Create(client.Data, ref detailEntity, false);
                                        detailEntity.APPSkinDetailId = "";
                                        detaiEntities.Add(detailEntity);
                                    }
                                }
                            }
                        }


                    }
                    // Tells SaveAPPSkinModel whether the rows belong to a copy of a system skin; 1
                    // for a copy, 0 for an in-place edit.
                    int issys = model_UseMode == 1 ? 1 : 0;
                    bll.SaveAPPSkinModel(model, detaiEntities, issys);
                    // Removes the cached details for the saved skin and the customer's cached
                    // skin, so the ChangeAPPSkin call below does not return stale entries.
                    redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetResAPPSkinDetails_{custmer.CustomerEnCode}_{model.APPSkinId}");
                    redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetResCustomerAPPSkin_{client.Data.CustomerEnCode}");
                    return ChangeAPPSkin(new AccountSearch { SearchString = model.APPSkinId });
                }
                res.Code = EnumCode.Fail;
                res.Msg = "皮肤数据不存在";
            }
            catch (Exception e)
            {
                // Appends the request JSON to the exception message so that the logged error shows
                // the input that failed.
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// Returns a skin's detail rows, ordered by SortCode and optionally narrowed to one detail
        /// id or a set of scene ids. RecordCount is the number of rows after that filtering.
        /// </summary>
        public ResListEntity<List<ResCommonAPPSkinDetail>> GetResAPPSkinDetail(ReqAPPSkinModel data)
        {
            var res = new ResListEntity<List<ResCommonAPPSkinDetail>>();
            this.client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Needs either scene ids or a skin id. With scene ids the skin id is ignored.
                if (data == null || (!data.ScenesIds.IsNotEmptyList() && data.APPSkinId.IsEmpty()))
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "皮肤ID不能为空";
                    return res;
                }
                string APPSkinId = "";
                // Scene-id requests target the customer's current skin as resolved by
                // GetCustomerAPPSkin, not a skin named in the request.
                if (data?.ScenesIds?.Count() > 0)
                {
                    var skin = GetCustomerAPPSkin(data).Data;
                    if (skin != null && skin.APPSkinId.Length > 0)
                    {
                        // The skin id is wrapped in a q<string> object and serialised to JSON,
                        // because GetResAPPSkinDetails takes its query in that form.
                        APPSkinId = new q<string>(skin.APPSkinId).ToJson();
                    }
                }
                else
                {
                    APPSkinId = new q<string>(data?.APPSkinId).ToJson();
                }
                var models = new ZJCommonInfo(client).GetResAPPSkinDetails(null, APPSkinId).OrderBy(t => t.SortCode).ToList();
                if (data.APPSkinDetailId.IsNotEmpty())
                {
                    // The filters apply one after another. For example, ScenesIds ["BrandInfo"]
                    // together with a detail id keeps only a row that matches both.
                    models = models.Where(t => t.APPSkinDetailId == data?.APPSkinDetailId).ToList();
                }
                if (data.ScenesIds.IsNotEmptyList())
                {
                    models = models.Where(t => data.ScenesIds.Contains(t.ScenesId)).ToList();
                }
                res.Data = models;
                res.RecordCount = models.Count();
                return res;
            }
            catch (Exception e)
            {
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// Batch-saves detail rows sent directly by the client. It runs the same content and brand
        /// checks as UpdateAPPSkin, but it does not create a skin copy.
        /// </summary>
        public ResEntity ChangeAPPSkinDetail(List<ResCommonAPPSkinDetail> data)
        {
            var res = new ResEntity().Create();

            if(IsLog =="true")
            {
                LogCommon.GetRequestJson((int)ClienType.WisdomStoreWcfService, OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson());
            }
            this.client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Only address, brand and customer-service rows are checked. Each contributes
                // "ValueB,ValueC,ValueD" as one string in the JSON array.
                var ids = data?.Where(t => t.ScenesId == "StoreAddressInfo" || t.ScenesId == "BrandInfo"||t.ScenesId=="CustomerServiceInfo").Select(t =>t.ValueB+","+t.ValueC+","+t.ValueD).ToJson();
                var isChange = new ZJCommonInfo(client).IsContains(new ReqContains { Context = ids});
                if (!isChange.Data.ToBool() && isChange.Code != EnumCode.Success)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = isChange.Msg;
                    return res;
                }
                var isbrand = data.FirstOrDefault(p => p.ScenesId == "BrandInfo");
                if (isbrand != null)
                {
                    var SensitiveBand = Config.GetValue("SensitiveBand")?.Split(',');
                    string message = "";
                    if (!TjCommon.CheckSensitiveList(SensitiveBand, isbrand.ValueB, ref message))
                    {
                        res.Msg = "平台暂不支持该品牌信息配置，敬请谅解!";
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                    if (!TjCommon.CheckSensitiveList(SensitiveBand, isbrand.ValueC, ref message))
                    {
                        res.Msg = "平台暂不支持该品牌信息配置，敬请谅解!";
                        res.Code = EnumCode.Fail;
                        return res;
                    }
                }
                // Saves all rows together, after both checks have passed.
                new CommonAPPSkinDetailBLL().SaveBatch(data);
                var custmer = TjCommon.GetUser(client);
                // Clears the details cache once for each distinct skin id found in the batch. Rows
                // for two skins clear two keys.
                foreach (var skinId in data.Select(p => p.APPSkinId).Distinct())
                {
                    redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetResAPPSkinDetails_{custmer.CustomerEnCode}_{skinId}");
                }
                return res;
            }
            catch (Exception e)
            {
                // Appends the request JSON to the exception message so that the logged error shows
                // the batch that failed.
                res.Error(new Exception(e.Message  + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

    }
}
