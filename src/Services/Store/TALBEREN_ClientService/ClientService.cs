/*
 * Serves the app's common advertisements and a store customer's price system (gold price
 * configuration) as service operations. Each operation first verifies the caller through
 * VerificationHelp and stores the outcome in the shared client field. If verification fails it
 * returns at once; otherwise later steps read client.AppId, client.Data and the user derived from
 * it. Queries go to the BLL classes as JSON built from anonymous objects. Writes go through
 * CommonAPPADBLL.SaveAPPADModel or the generic CommonNaturalBLL keyed by the entity id. Exceptions
 * are caught and turned into an error result, which in most methods carries the serialized
 * request.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ServiceModel;
using static Learun.Util.Common.CommonMethod;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ClientService : IClientService
    {
        #region 公共广告


        /// <summary>
        /// 获取公共广告列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResCommonAPPAD>> GetResCommonAPPAD(ReqCommonAPPADList data)
        {
            var result = new ResListEntity<List<ResCommonAPPAD>>();
            // client is a field shared by every method of this partial class, so it must be
            // assigned here before any later step reads AppId or Data; a non-zero Code means
            // verification failed and its error is copied into the result unchanged.
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            try
            {
                var user = TjCommon.GetUser(client);

                var HtmlUrl = Config.GetValue("UserCenterUrl");

                // When data or its Pagination is null, ComparePage receives null.
                var pagination = ConvertObject.ComparePage(data?.Pagination);
                var reqCommonAPPAD = data?.ReqCommonAPPAD;
                string queryJson = "";
                // Both filters keep DeleteMark 0, but only apps other than "32" also filter on
                // EnabledMark 1, so app "32" also receives disabled ads.
                if (client.AppId != "32")
                {
                    queryJson = new
                    {
                        APPADId = reqCommonAPPAD?.APPADId,
                        CustomerId = user.CustomerId,
                        GlobalMark = reqCommonAPPAD?.GlobalMark,
                        CategoryId = reqCommonAPPAD?.CategoryId,
                        ADLinkMark = reqCommonAPPAD?.ADLinkMark,
                        SystemMark = reqCommonAPPAD?.SystemMark,
                        DeleteMark = 0,
                        EnabledMark = 1
                    }.ToJson();
                }
                else
                {
                    queryJson = new
                    {
                        APPADId = reqCommonAPPAD?.APPADId,
                        CustomerId = user.CustomerId,
                        GlobalMark = reqCommonAPPAD?.GlobalMark,
                        CategoryId = reqCommonAPPAD?.CategoryId,
                        ADLinkMark = reqCommonAPPAD?.ADLinkMark,
                        SystemMark = reqCommonAPPAD?.SystemMark,
                        DeleteMark = 0
                    }.ToJson();
                }
                var listData = new CommonAPPADBLL()
                    .GetResCommonAPPAD(pagination, queryJson)
                    .ToList();
                var newList = new List<ResCommonAPPAD>();
                if (listData != null && listData.Count() > 0)
                {
                    // Every ad link in the list shares one signed query string: the sign is a
                    // 32-character MD5 of "EnCode|Token|key", sent with the token as mark, the app
                    // id as device, the user code as encode and t from Str.DttoInt(null).
                    var Key20190517 = Config.GetValue("Key20190517");
                    //拼接web h5 url
                    var sign = Md5Helper.Encrypt(user.EnCode + "|" + user.Token + "|" + Key20190517, 32);

                    var deviceno = user.EnCode;
                    var queryString = $"sign={sign}&mark={user.Token}&device={client.AppId}&encode={deviceno}&t={Str.DttoInt(null)}";

                    foreach (var item in listData)
                    {
                        var ad = item;
                        // The stored ADLinkUrl is only a path segment, and here it is replaced by
                        // a full page address. For example, EnCode "E1" and ADLinkUrl "abc" give
                        // "{HtmlUrl}/E1/ActivityDetail/abc?enCode=E1&sign=...".
                        // GetCommonAPPADModel instead reads the raw value as a content id.
                        ad.ADLinkUrl = $"{HtmlUrl}/{user.EnCode}/ActivityDetail/{item.ADLinkUrl}?enCode={user.EnCode}&{queryString}";
                        newList.Add(ad);
                    }

                    // Apps other than "32" get at most five ads, ordered by EnabledMark and then
                    // newest ModifyDate; app "32" gets the whole ordered list.
                    if (client.AppId != "32")
                    {
                        newList =
                        newList.OrderByDescending(t => t.EnabledMark)
                        .ThenByDescending(t => t.ModifyDate).Take(5).ToList();
                    }
                    else
                    {
                        newList =
                        newList.OrderByDescending(t => t.EnabledMark)
                        .ThenByDescending(t => t.ModifyDate).ToList();
                    }
                }
                else if (client.AppId != "32")
                {
                    var CustomerAPPSkin = GetCustomerAPPSkin(null)?.Data;
                    if (CustomerAPPSkin != null)
                    {
                        foreach (var item in CustomerAPPSkin.ResCommonAPPSkinDetails.Where(t => t.SkinModel == 1 && t.ScenesId == "HomeAdsImages").ToList())
                        {
                            var ad = new ResCommonAPPAD();
                            ad.Title = "首页广告图";
                            ad.UserId = user.UserId;
                            ad.CategoryId = "10";
                            ad.FileUrl = item.SkinValue;
                            ad.ADLinkMark = 0;
                            ad.EnabledMark = 1;
                            ad.DeleteMark = 0;
                            newList.Add(ad);
                        }
                    }
                }

                result.Data = newList;
                // RecordCount is the number of items returned after the five-item cut, not the
                // number of stored ads.
                result.RecordCount = newList.Count();
                return result;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 获取公共广告详情
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResCommonAPPADModel> GetCommonAPPADModel(ReqCommonAPPAD data)
        {
            var result = new ResEntity<ResCommonAPPADModel>();
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            try
            {
                // A missing id returns Code _1 before any user lookup or query takes place.
                if (data.APPADId.IsEmpty())
                {
                    result.Msg = "ID不能为空！";
                    result.Code = EnumCode._1;
                    return result;
                }
                var user = TjCommon.GetUser(client);
                var HtmlUrl = Config.GetValue("UserCenterUrl");
                // No pagination is passed and the filter has no DeleteMark or EnabledMark, so
                // deleted or disabled ads can match too; only the first match is used.
                var commonAPPAD = new CommonAPPADBLL()
                    .GetResCommonAPPAD(null, new
                    {
                        APPADId = data.APPADId,
                        CustomerId = user.CustomerId,
                        CategoryId = data.CategoryId,
                        ADLinkMark = data?.ADLinkMark,
                        SystemMark = data?.SystemMark,
                    }.ToJson())
                    .FirstOrDefault();

                var md = new ResCommonAPPADModel();
                if (commonAPPAD != null)
                {
                    md.ResCommonAPPAD = commonAPPAD;
                    // Here ADLinkUrl is the raw stored value and serves as the ActivityContentMain
                    // key.
                    var actcon = new ActivityContentMainBLL().GetEntity(commonAPPAD.ADLinkUrl);
                    if (actcon != null)
                    {
                        var contentMain = new ResActivityContentMain();
                        actcon.Mapper(ref contentMain);
                        md.ResActivityContentMain = contentMain;
                    }
                }
                // If no ad matches, the success message still goes back, with an empty model whose
                // two parts are both null.
                result.Data = md;
                result.Msg = "请求成功！";
                return result;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 保存公共广告
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity SaveCommonAPPADModel(ReqCommonAPPADModel data)
        {
            var result = new ResEntity();
            // Logging happens before verification, so requests that verification rejects are
            // logged as well.
            if (IsLog == "true")
            {
                LogCommon.GetRequestJson(3, OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            try
            {
                var commonAPPAD = new CommonAPPADEntity();
                var contentMainEntity = new ActivityContentMainEntity();
                var appADBLL = new CommonAPPADBLL();
                var contentMainBLL = new ActivityContentMainBLL();

                if (data != null)
                {
                    //资讯详情设置
                    if (data.ResActivityContentMain != null)
                    {
                        // With an id, the stored content is loaded and the request fields are
                        // mapped over it. Without one, a new entity is created for the caller's
                        // customer with defaults. ActCodeNo falls back to the current time as 14
                        // digits (yyyyMMddHHmmss), Title to the ad's title, and CategoryId to the
                        // ad's category or "10".
                        if (!data.ResActivityContentMain.ActivityContentMainId.IsEmpty())
                        {
                            contentMainEntity = contentMainBLL.GetEntity(data.ResActivityContentMain.ActivityContentMainId);
                            data.ResActivityContentMain.Mapper(ref contentMainEntity);
                        }
                        else
                        {
                            data.ResActivityContentMain.Mapper(ref contentMainEntity);
                            client.Data.Create(ref contentMainEntity, true);
                            contentMainEntity.StoreCustomerId = client.Data.CustomerId;
                            contentMainEntity.ActCodeNo = contentMainEntity.ActCodeNo.IsEmpty() ? DateTime.Now.ToString("yyyyMMddHHmmss") : contentMainEntity.ActCodeNo;
                            // These defaults read data.ResCommonAPPAD, so new content sent without
                            // an ad part ends in the catch block.
                            contentMainEntity.Title = contentMainEntity.Title.IsEmpty() ? data.ResCommonAPPAD.Title : contentMainEntity.Title;
                            contentMainEntity.CategoryId = data.ResCommonAPPAD.CategoryId.IsEmpty() ? "10" : data.ResCommonAPPAD.CategoryId;
                        }
                        // Image hosts in the cover and both content bodies are rewritten from the
                        // storage bucket host to the image CDN host, for new and existing content
                        // alike.
                        contentMainEntity.CoverPicture = contentMainEntity.CoverPicture?.Replace("bucket.storage.example", "img.cdn.example");
                        contentMainEntity.ContentWidth = contentMainEntity.ContentWidth?.Replace("bucket.storage.example", "img.cdn.example");
                        contentMainEntity.ContentNarrow = contentMainEntity.ContentNarrow?.Replace("bucket.storage.example", "img.cdn.example");

                    }

                    //广告设置
                    if (data.ResCommonAPPAD != null)
                    {
                        // The ad follows the same load-or-create pattern. New ads are tied to the
                        // caller's customer and get defaults: FileParameterJson "isnull",
                        // CategoryId "10", GlobalMark 0, DeleteMark 0 and EnabledMark 1.
                        if (!data.ResCommonAPPAD.APPADId.IsEmpty())
                        {
                            commonAPPAD = appADBLL.GetEntity(data.ResCommonAPPAD.APPADId);
                            data.ResCommonAPPAD.Mapper(ref commonAPPAD);
                        }
                        else
                        {
                            data.ResCommonAPPAD.Mapper(ref commonAPPAD);
                            client.Data.Create(ref commonAPPAD, false);
                            commonAPPAD.StoreCustomerId = client.Data.CustomerId;
                            commonAPPAD.FileParameterJson = commonAPPAD.FileParameterJson.IsEmpty() ? "isnull" : commonAPPAD.FileParameterJson;
                            commonAPPAD.CategoryId = commonAPPAD.CategoryId.IsEmpty() ? "10" : commonAPPAD.CategoryId;
                            commonAPPAD.GlobalMark = commonAPPAD.GlobalMark.IsEmpty() ? 0 : commonAPPAD.GlobalMark;
                            commonAPPAD.DeleteMark = commonAPPAD.DeleteMark ?? 0;
                            commonAPPAD.EnabledMark = commonAPPAD.EnabledMark ?? 1;
                        }
                        commonAPPAD.FileUrl = commonAPPAD.FileUrl?.Replace("bucket.storage.example", "img.cdn.example");
                        // The ad and its content are saved together in one call. When the request
                        // had no content part, contentMainEntity is still the empty entity created
                        // at the start.
                        appADBLL.SaveAPPADModel(new CommonAPPADModel()
                        {
                            CommonAPPADEntity = commonAPPAD,
                            ActivityContentMainEntity = contentMainEntity
                        });
                    }
                    else
                    {
                        // Content without an ad part is never saved on its own; the request is
                        // rejected here. A null data skips everything and returns the default
                        // result.
                        result.Msg = "数据不存在，请确认无误后重新提交！";
                        result.Code = EnumCode._1;
                        return result;
                    }

                }

                // On success the result keeps its default Code and Msg, since neither is set here.
                return result;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return result;
        }

        /// <summary>
        /// 删除公共广告
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity DeleteCommonAPPAD(ReqCommonAPPAD data)
        {
            var result = new ResEntity();
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            try
            {
                var bll = new CommonAPPADBLL();
                var entity = bll.GetEntity(data.APPADId);
                // An ad owned by another customer gets the same "not found" answer as a missing
                // one, so callers cannot tell the two cases apart.
                if (entity == null || entity.StoreCustomerId != client.Data.CustomerId)
                {
                    result.Code = EnumCode._1;
                    result.Msg = "数据不存在，请确认无误后重新提交！";
                    return result;
                }
                // Deletion is soft: the row stays, but is marked deleted and disabled so list
                // queries filtering DeleteMark 0 skip it. client.Modify is applied before it is
                // saved through the generic BLL keyed by APPADId.
                entity.DeleteMark = 1;
                entity.EnabledMark = 0;
                client.Modify(ref entity);
                new CommonNaturalBLL<CommonAPPADEntity>().SaveEntity(entity, entity.APPADId);

                result.Code = EnumCode._0;
                result.Msg = "删除成功";
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this error carries no serialized request data and no
                // method name.
                result.Error(ex, "");
            }
            return result;
        }


        /// <summary>
        /// 获取内容详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResActivityContentMain> GetResActivityContentMain(AccountSearch data)
        {
            var result = new ResEntity<ResActivityContentMain>();
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            try
            {
                var bll = new ActivityContentMainBLL();
                // SearchString is used directly as the ActivityContentMain primary key, and no
                // customer filter is applied.
                var entity = bll.GetEntity(data.SearchString);
                if (entity == null)
                {
                    result.Data = null;
                    result.Msg = "查无数据";
                    result.Code = EnumCode._1;
                    return result;
                }
                var model = new ResActivityContentMain();
                entity.Mapper(ref model);
                result.Data = model;
                result.Code = EnumCode._0;
                result.Msg = "查询成功";
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        #endregion

        #region 客户价格体系（金价配置）

        /// <summary>
        /// 获取客户价格体系
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResClientSaleRate>> GetResClientSaleRate(ReqClientSaleRate data)
        {
            ResListEntity<List<ResClientSaleRate>> result = new ResListEntity<List<ResClientSaleRate>>();
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            try
            {
                // UserId always comes from the verified client, never from the request; the other
                // filters come from data, so a null request ends in the catch block.
                var listData = new StoreClientSaleRateBLL().GetResClientSaleRate(
                    new
                    {
                        UserId = client.Data.UserId,
                        SaleRateId = data.SaleRateId,
                        StoreCustomerId = data.StoreCustomerId,
                        GoldTypeFeeId = data.GoldTypeFeeId,
                        CategoryId = data.CategoryId,
                        SaleRateType = data.SaleRateType,
                        UnitGoldPriceMode = data.UnitGoldPriceMode
                    }.ToJson()).ToList();

                result.Data = listData;
                result.RecordCount = listData.Count;
                return result;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 修改价格体系（金价配置列表）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity UpdateClientSaleRate(ReqClientSaleRateList data)
        {
            ResEntity result = new ResEntity();
            if (IsLog == "true")
            {
                LogCommon.GetRequestJson(3, OperationType.Update, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                result.Error(client);
                return result;
            }
            try
            {
                // A null array is rejected, but an empty array passes through the loop untouched
                // and reports success.
                if (data.ClientSaleRates == null)
                {
                    result.Code = EnumCode._1;
                    result.Msg = "价格体系数组不能为空！";
                    return result;
                }

                // Items are handled in order, and each one is saved before the next is read. The
                // first item that fails returns an error, while items earlier in the array are
                // already stored by then.
                foreach (var item in data.ClientSaleRates)
                {
                    var entity = new StoreClientSaleRateBLL().GetEntitysByField(t => t.SaleRateId == item.SaleRateId).FirstOrDefault();
                    // Only rate entries that exist and belong to the caller's customer are
                    // changed; any other id stops the whole request.
                    if (entity != null && data != null && entity.StoreCustomerId == client.Data.CustomerId)
                    {
                        // The request is mapped before and again after Modify, so values from the
                        // request win over anything Modify sets on the entity.
                        item.Mapper(ref entity);
                        client.Data.Modify(ref entity);
                        item.Mapper(ref entity);

                        if (entity.GoldTypeFeeId.IsEmpty())
                        {
                            result.Code = EnumCode._1;
                            result.Msg = "价格体系类型不能为空！";
                            return result;
                        }
                        // For both modes, zero counts as missing just like an empty value, so a
                        // request that sets 0 is rejected.
                        if (entity.SaleRateType.IsEmpty() || entity.SaleRateType == 0)
                        {
                            result.Code = EnumCode._1;
                            result.Msg = "工费加价模式不能为空！";
                            return result;
                        }
                        if (entity.UnitGoldPriceMode.IsEmpty() || entity.UnitGoldPriceMode == 0)
                        {
                            result.Code = EnumCode._1;
                            result.Msg = "金价加价模式不能为空！";
                            return result;
                        }
                        // CommonNaturalBLL is the generic save used for this entity, keyed by
                        // SaleRateId.
                        new CommonNaturalBLL<ClientSaleRateEntity>().SaveEntity(entity, entity.SaleRateId);
                    }
                    else
                    {
                        result.Code = EnumCode._1;
                        result.Msg = "金价配置修改请求数据异常";
                        return result;
                    }
                }

                result.Code = EnumCode._0;
                result.Msg = "修改成功";

                return result;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        #endregion
    }
}
