/*
 * Exposes the topic (专题) activity endpoints: paged listing with a computed status, detail lookup,
 * create or update, soft delete, and product and product-config queries. Every method first runs
 * VerificationHelp and stores the outcome in the shared client field, returning the verification
 * error unless its code is ZERO. Updates pass through date, discount, product, price and overlap
 * checks, save the product list before the topic, then clear the redisCache entries keyed on the
 * customer code and topic id. Creates fill in defaults and copy share fields from a template
 * topic.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智享电商专题接口
    /// </summary>
    public partial class ActivityService : IActivityService
    {
        #region 专题活动
        /// <summary>
        /// 获取专题分页列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResSpecialMainModelInfo>> QureySpecialMainModelList(ReqQureySpecialMainModelList data)
        {
            var result = new ResEntity<List<ResSpecialMainModelInfo>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                result.Error(client);
                return result;
            }

            // Missing paging or a zero page or row count falls back to page 1 with 10 rows, sorted
            // by CreateDate descending.
            Pagination pagination = new Pagination()
            {
                page = data.Page == null || data.Page.Page == 0 ? 1 : data.Page.Page,
                rows = data.Page == null || data.Page.Rows == 0 ? 10 : data.Page.Rows,
                sidx = data.Page?.Sidx ?? "CreateDate",
                sord = data.Page?.Sord ?? "desc"
            };
            // The customer id comes from the verified client, not from the request; only the
            // activity type is taken from the caller.
            var list = new StoreSpecialMainBLL().GetPageList(pagination, new { activityType = data.ActivityType, customerId = client.Data.CustomerId }.ToJson()).ToList();
            var returnList = new List<ResSpecialMainModelInfo>();
            foreach (var item in list)
            {
                var model = new ResSpecialMainModelInfo();
                item.Mapper(ref model);
                // Status comes from EnabledMark and the current time: enabled and inside
                // StartDate..EndDate gives 2, enabled before both dates 3, enabled after both 4,
                // not enabled and before EndDate 1, any other not-enabled row 5. Example: enabled,
                // start the 1st, end the 10th; now the 5th gives 2, now the 12th gives 4. Both
                // bounds are inclusive for 2. A null date makes every comparison false, so an
                // enabled row with a null date keeps the status Mapper set.
                if (model.EnabledMark == 1 && DateTime.Now >= item.StartDate && DateTime.Now <= item.EndDate)
                {
                    model.ActivityStatus = 2;
                }
                else if (model.EnabledMark == 1 && DateTime.Now < item.StartDate && DateTime.Now < item.EndDate)
                {
                    model.ActivityStatus = 3;
                }
                else if (model.EnabledMark == 1 && DateTime.Now > item.StartDate && DateTime.Now > item.EndDate)
                {
                    model.ActivityStatus = 4;
                }
                else if (model.EnabledMark != 1 && DateTime.Now < item.EndDate)
                {
                    model.ActivityStatus = 1;
                }
                else if (model.EnabledMark != 1)
                {
                    model.ActivityStatus = 5;
                }
                returnList.Add(model);
            }
            result.Data = returnList;
            return result;
        }
        /// <summary>
        /// 获取专题页面模型配置项
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResSpecialMainModelInfo> QureySpecialMainModelInfo(ReqQureySpecialMainModelInfo data)
        {
            var result = new ResEntity<ResSpecialMainModelInfo>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                result.Error(client);
                return result;
            }
            if (data.SpecialMainId.IsEmpty())
            {
                result.Code = EnumCode.ONE;
                result.Msg = "活动ID不能为空";
                return result;
            }
            // Any exception from the lookup becomes an error result with a fixed message instead
            // of leaving the service call.
            try
            {
                var model = new ActivityInfo(client).GetSpecialMainModelInfo(data.SpecialMainId);
                result.Data = model;
            }
            catch (Exception ex)
            {

                result.Error(ex);
                result.Msg = "获取数据异常";

            }
            return result;
        }
        /// <summary>
        /// 新增/修改活动专题模块
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResEditSpecialMainModel> EditSpecialMainModel(ReqEditSpecialMainModel data)
        {
            var result = new ResEntity<ResEditSpecialMainModel>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                result.Error(client);
                return result;
            }
            try
            {
                // Both dates are required before parsing; a string Convert.ToDateTime cannot parse
                // throws, and the catch below reports it with code THREE.
                if (string.IsNullOrEmpty(data.StartDate) || string.IsNullOrEmpty(data.EndDate))
                {
                    result.Code = EnumCode.ONE;
                    result.Msg = "请设置活动时间！";
                    return result;
                }
                DateTime startDate = Convert.ToDateTime(data.StartDate);
                DateTime endDate = Convert.ToDateTime(data.EndDate);

                // Equal start and end are rejected as well, so an activity must span some time.
                if (startDate >= endDate)
                {
                    result.Code = EnumCode.ONE;
                    result.Msg = "结束时间不能小于开始时间！";
                    return result;
                }
                // Dates are compared with today's midnight, so a start earlier today still passes;
                // the rule applies only when the request enables the topic, letting a disabled
                // draft keep past dates.
                if (startDate < DateTime.Now.Date || endDate < DateTime.Now.Date)
                {
                    if (data.EnabledMark == 1)
                    {
                        result.Code = EnumCode.ONE;
                        result.Msg = "活动时间不能小于当前时间！";
                        return result;
                    }
                }

                var currentUser = TjCommon.GetUser(client);
                // A non-empty SpecialMainId updates an existing topic; an empty one creates a new
                // topic.
                if (data.SpecialMainId.IsNotEmpty())
                {
                    // A discount type is required only on update.
                    if(data.DiscountType == null)
                    {
                        result.Code = EnumCode.ONE;
                        result.Msg = "请设置优惠方式！";
                        return result;
                    }
                    var entity = new StoreSpecialMainBLL().GetEntity(data.SpecialMainId);
                    // The stored topic must exist and belong to the current user's customer;
                    // otherwise the update stops with an error and no cache is cleared.
                    if (entity.IsNotEmpty() && entity.CustomerId == currentUser.CustomerId)
                    {
                        data.Mapper(ref entity);
                        currentUser.Modify(ref entity);

                        // StyleExtendJson is replaced only when the request carries a non-empty
                        // list, so omitting it keeps the stored value.
                        if (data.StyleExtendModels.IsNotEmptyList())
                        {
                            entity.StyleExtendJson = data.StyleExtendModels.ToJson();
                        }

                        // The product, price and overlap checks run only when the entity, after
                        // mapping, is enabled.
                        if (entity.EnabledMark == 1)
                        {
                            var activityInfoModel = new ActivityInfo(client);
                            //查询专题产品配置
                            ReqQueryProductConfig reqQueryProductConfig = new ReqQueryProductConfig() { SpecialMainId = data.SpecialMainId };
                            // This counts the product configuration already stored for the topic;
                            // the request's ProductConfigList is saved further down, after these
                            // checks.
                            int bcount = activityInfoModel.GetProductConfig(reqQueryProductConfig).Count();
                            if (bcount <= 0)//产品配置
                            {
                                result.Code = EnumCode.ONE;
                                result.Msg = "请配置产品！";
                                return result;
                            }
                            // Every item in the request must carry both a market price and a price
                            // value.
                            if (data.ProductConfigList.Any(n => ((ReqAddProductConfig)n).MarketPrice == null || n.PriceValue == null))
                            {
                                result.Code = EnumCode.ONE;
                                result.Msg = "请设置市场价和抢购价！";
                                return result;
                            }
                            // Compares against the customer's other enabled topics of the same
                            // activity type. A clash is a start inside an existing range, an end
                            // inside it, or a new range covering it. Example: existing 1st to
                            // 10th; new 10th to 15th passes because the start test excludes the
                            // existing end, while new 5th to 15th fails because its start falls
                            // inside.
                            if (new StoreSpecialMainBLL().GetList(new { q_customerId = currentUser.CustomerId, q_activityType = data.ActivityType, q_enabledMark = 1 }.ToJson()).ToList().Where(n => n.SpecialMainId != data.SpecialMainId).Any(n => ((startDate >= n.StartDate && startDate < n.EndDate) || (endDate >= n.StartDate && endDate <= n.EndDate) || (startDate <= n.StartDate && endDate >= n.EndDate))))
                            {
                                result.Code = EnumCode.ONE;
                                result.Msg = "活动时间冲突！";
                                return result;
                            }
                        }
                        // The product list is processed before the topic is saved; a non-zero code
                        // is passed back with its message and the topic stays unsaved.
                        var result1 = EditProductConfig(data.SpecialMainId, data.ProductConfigList);
                        if (result1.Code != EnumCode.ZERO)
                        {
                            result.Code = result1.Code;
                            result.Msg = result1.Msg;
                            return result;
                        }
                        new CommonNaturalBLL<SpecialMainEntity>().SaveEntity(entity, entity.SpecialMainId);
                        result.Data = new ResEditSpecialMainModel() { SpecialMainId = entity.SpecialMainId };
                    }
                    else
                    {
                        result.Code = EnumCode.ONE;
                        result.Msg = "活动相关数据异常！";
                        return result;
                    }

                    // After a successful update these cached reads of topic, config, limit-product
                    // and limit-activity data are removed so the next request rebuilds them; the
                    // keys use the customer code and, for the topic-specific ones, the topic id.
                    redisCache.RemoveCache($"ToolWcfService_ActivityInfo_GetSpecialMainAndConfig_{client.Data.CustomerEnCode}");
                    redisCache.RemoveCache($"ToolWcfService_ActivityInfo_GetSpecialMainAndConfig_LimitProducts_{client.Data.CustomerEnCode}");
                    redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetSpecialMainModel_{data.SpecialMainId}");
                    redisCache.RemoveCache($"ToolWcfService_ActivityInfo_GetLimitActivityFatModel_{currentUser.CustomerEnCode}_2");
                    redisCache.RemoveCache($"ToolWcfService_ActivityInfo_GetLimitActivityFatModel_{currentUser.CustomerEnCode}_2{data.SpecialMainId}");
                }
                else
                {
                    // A title is required only when creating.
                    if (data.Title.IsEmpty())
                    {
                        result.Code = EnumCode.ONE;
                        result.Msg = "标题不能为空！";
                        return result;
                    }

                    var entity = new SpecialMainEntity();
                    data.Mapper(ref entity);
                    currentUser.Create(ref entity, true);
                    // New topics always start disabled, whatever the request says; enabling goes
                    // through the update path with its product and overlap checks.
                    entity.EnabledMark = 0;
                    if (data.CategoryId.IsEmpty())
                    {
                        entity.CategoryId = 11;
                    }
                    // Id and customer are assigned here, overriding anything mapped from the
                    // request.
                    entity.SpecialMainId = Guid.NewGuid().ToString();
                    entity.CustomerId = currentUser.CustomerId;
                    // Activity type 2 gets its own style id; type 1 and every other type share the
                    // same default.
                    switch (entity.ActivityType)
                    {
                        case 1:
                            entity.StyleMainId = "EFD93E66-2BA5-441E-A16A-4EF960CFA867";
                            break;
                        case 2:
                            entity.StyleMainId = "9e72757e-a534-4398-8bfd-78e862b6d7ba";
                            break;
                        default:
                            entity.StyleMainId = "EFD93E66-2BA5-441E-A16A-4EF960CFA867";
                            break;
                    }
                    // A fixed template topic is read from the web cache, or loaded from the
                    // database and cached for one hour; its cover, share texts and logo are
                    // copied, and its Title becomes the new topic's SubTitle.
                    SpecialMainEntity specialMainEntity = webCache.GetCache<SpecialMainEntity>("ActivityService_StoreSpecialMain_00cc8b02-4e1c-465e-aba8-a090f56451b9");
                    if (specialMainEntity == null)
                    {
                        specialMainEntity = new StoreSpecialMainBLL().GetEntity("00cc8b02-4e1c-465e-aba8-a090f56451b9");
                        webCache.WriteCache("ActivityService_StoreSpecialMain_00cc8b02-4e1c-465e-aba8-a090f56451b9", specialMainEntity.ToJson(), DateTime.Now.AddHours(1d));
                    }
                    // If the template is not found, these fields keep the values mapped from the
                    // request.
                    if (specialMainEntity != null)
                    {
                        entity.CoverPicture = specialMainEntity.CoverPicture;
                        entity.ShareDescription = specialMainEntity.ShareDescription;
                        entity.ShareLogo = specialMainEntity.ShareLogo;
                        entity.ShareTitle = specialMainEntity.ShareTitle;
                        entity.SubTitle = specialMainEntity.Title;
                    }
                    new CommonNaturalBLL<SpecialMainEntity>().SaveEntity(entity, "");
                    result.Data = new ResEditSpecialMainModel() { SpecialMainId = entity.SpecialMainId };
                }

                // Reached by both branches only after saving; each early return above leaves its
                // own code and message.
                result.Code = EnumCode.ZERO;
                result.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                // Any exception ends with code THREE and a WARN log holding the current method's
                // name, the request as JSON and the exception message.
                result.Code = EnumCode.THREE;
                result.Error(ex);

                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg=" + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 删除活动专题模块
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity DeleteSpecialMainModel(ReqDeleteSpecialMainModel data)
        {
            var result = new ResEntity().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                result.Error(client);
                return result;
            }
            var entity = new StoreSpecialMainBLL().GetEntity(data.SpecialMainId);
            // A missing topic, one already deleted, or one owned by another customer all get the
            // same not-found reply.
            if (entity == null || entity.DeleteMark == 1 || entity.CustomerId != TjCommon.GetUser(client).CustomerId)
            {
                result.Code = EnumCode.ONE;
                result.Msg = "活动不存在！";
                return result;
            }
            // Deletion is soft: DeleteMark is set to 1 and the row is saved back under its own id.
            entity.DeleteMark = 1;
            new CommonNaturalBLL<SpecialMainEntity>().SaveEntity(entity, entity.SpecialMainId);
            result.Msg = "删除成功！";
            return result;
        }

        /// <summary>
        /// 获取活动产品列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResProductList>> QueryProducts(ReqQueryProducts data)
        {
            var result = new ResListEntity<List<ResProductList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                result.Error(client);
                return result;
            }
            Pagination pagination = new Pagination()
            {
                page = data.Page == null || data.Page.Page == 0 ? 1 : data.Page.Page,
                rows = data.Page == null || data.Page.Rows == 0 ? 10 : data.Page.Rows,
                sidx = data.Page?.Sidx ?? "CreateDate",
                sord = data.Page?.Sord ?? "desc"
            };
            // A missing search is created and MainStoneMark defaults to 0, while the customer id,
            // topic id and a minimum stock of 1 are always set here, overriding the request.
            var productSearch = data.ProductSearch ?? new ProductSearch();
            productSearch.MainStoneMark = productSearch.MainStoneMark ?? 0;
            productSearch.CustomerId = client.Data.CustomerId;
            productSearch.SpecialMainId = data.SpecialMainId;
            productSearch.MinStockQuantity = 1;
            // The paging built above is copied into the ToolEntity Pagination type that
            // ReqProductList expects.
            var productList = new ZJDataInfoV2(client).ProductList(new ReqProductList() { Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination() { Page = pagination.page, Rows = pagination.rows, Sidx = pagination.sidx, Sord = pagination.sord }, ProductSearch = productSearch });
            // Data and RecordCount are copied only when the product query reports ZERO; otherwise
            // the result is returned as first created.
            if (productList.Code == EnumCode.ZERO)
            {
                result.Data = productList.Data;
                result.RecordCount = productList.RecordCount;
            }
            return result;
        }

        /// <summary>
        /// 获取活动产品配置列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ProductConfigInfo>> QueryProductConfig(ReqQueryProductConfig data)
        {
            var result = new ResEntity<List<ProductConfigInfo>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.ZERO)
            {
                result.Error(client);
                return result;
            }
            result.Data = new ActivityInfo(client).GetProductConfig(data);
            // RecordCount is the size of the returned list.
            result.RecordCount = result.Data.Count;
            return result;
        }
        #endregion

    }
}
