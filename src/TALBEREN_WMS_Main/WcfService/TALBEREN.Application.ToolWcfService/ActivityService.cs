/*
 * Exposes activity-related service operations for the app and for activity management: a
 * visibility check for share activities, a cached product list for an exclusive activity, style
 * and parameter lookups, saving and resetting per-channel style overrides, and custom activity
 * listings. Each operation first verifies the caller into the shared client field and returns that
 * verification error unchanged on failure. Later steps read customer identifiers from client.Data.
 * Style parameters are layered: GetCommonStyleParam prefers rows in the channel-details expand
 * table, EditChannelDetailsExpand replaces those rows, and RestoreDefault deletes them so defaults
 * apply again.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel.Channels;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ActivityService : IActivityService
    {
        /// <summary>
        /// app是否显示分享活动
        /// </summary>
        /// <returns></returns>
        public ResValueEntity<bool> IsExistActivity()
        {
            ResValueEntity<bool> resEntity = new ResValueEntity<bool>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                resEntity.Error(client);
                return resEntity;
            }
            Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreSpecialMainBLL bLL = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreSpecialMainBLL();
            // The query sends the customer id, the fixed appId and platType values, and the
            // current local time formatted as text. The business layer receives this anonymous
            // object as a JSON string.
            var temp = new { customerId = client.Data.CustomerId, appId = 2, platType = 1, timstamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            var tempList = bLL.GetList(temp.ToJson()).ToList();
            // The result is true when at least one special main record matches the query. An empty
            // list yields false.
            resEntity.Data = tempList.Count > 0 ? true : false;
            return resEntity;
        }

        /// <summary>
        /// 专属活动专享产品
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<WisdomStoreWcfService.ResQueryProductListToc> QueryProductListToc(WisdomStoreWcfService.ReqQueryProductListToc data)
        {
            ResEntity<WisdomStoreWcfService.ResQueryProductListToc> resEntity = new ResEntity<WisdomStoreWcfService.ResQueryProductListToc>();
            // Verification runs on every call and overwrites the shared client field. The cache
            // key and customer filters below depend on this freshly verified client.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                resEntity.Error(client);
                return resEntity;
            }
            List<WisdomStoreWcfService.ProductConfigInfo> productInfos = new List<WisdomStoreWcfService.ProductConfigInfo>();
            try
            {
                //从缓存中取数据
                var key = $"ToolWcfService_ActivityService_IsExistLimitEvent_{client.Data.CustomerEnCode}_{data.SpecialMainId}_{data.IsHome}";
                var value = redisCache.GetCache<WisdomStoreWcfService.ResQueryProductListToc>(key);
                // A cache hit returns the stored payload as is. The activity lookup, the stock and
                // price filtering and the style resolution below are all skipped.
                if (value != null)
                {
                    resEntity.Data = value;
                    resEntity.RecordCount = resEntity.Data.ProductInfoList.Count;
                    return resEntity;
                }

                ActivityInfo activity = new ActivityInfo(client);
                var productData = new WisdomStoreWcfService.ReqQueryProductConfig()
                {
                    SpecialMainId = data.SpecialMainId,
                };

                productInfos = activity.GetProductConfig(productData);

                // Drops every product whose material id equals the value stored in the store
                // configuration under this fixed key.
                var afterSaleAccessoryID = ConfigurationHelper.GetWisdomStoreValue("0f90de09-f195-4b05-9e85-26df9892530b");
                productInfos = productInfos.Where(e => e.MaterialId != afterSaleAccessoryID).ToList();

                #region 获取主题样式
                StoreSpecialStyleMainBLL specialStyleMainBLL = new StoreSpecialStyleMainBLL();
                WisdomStoreWcfService.SpecialStyleMainInfo styleModel = new WisdomStoreWcfService.SpecialStyleMainInfo();

                ZJCommonInfo zJCommon = new ZJCommonInfo(client);
                var specialMain = zJCommon.GetSpecialMainModel(new WisdomStoreWcfService.ReqSpecialMainModel()
                {
                    SpecialMainId = data.SpecialMainId,
                });
                // A missing activity ends the request with an error before any style or date
                // fields are read from specialMain.
                if (specialMain == null)
                {
                    resEntity.Code = EnumCode.Error;
                    resEntity.Msg = "活动不存在！";
                    return resEntity;
                }
                // The home-page variant keeps only in-stock products and caps their count by the
                // style's DoorwayDataNums. It falls back to 3 when that value is null. For
                // example, with DoorwayDataNums "5" and 8 products of which 6 have stock, the
                // first 5 in-stock products are returned.
                if (data.IsHome)
                {
                    var newStyle = zJCommon.GetResSpecialStyleMains().Where(n => n.StyleMainId == specialMain.StyleMainId).FirstOrDefault();
                    productInfos = productInfos.Where(n => n.StockQuantity > 0).Take(Convert.ToInt32(newStyle.DoorwayDataNums ?? "3")).ToList();
                }
                else
                {
                    // The full page uses the style detail row with DataCategory 11 for the
                    // activity's style. Its fields are copied onto styleModel, and ForegroundImage
                    // is then set explicitly.
                    var styleMainDetails = zJCommon.GetResSpecialStyleDetails().Where(t => t.DataCategory == 11 && specialMain.StyleMainId == t.StyleMainId).FirstOrDefault();
                    CommonMethod.Mapper<WisdomStoreWcfService.SpecialStyleMainInfo, WisdomStoreWcfService.ResSpecialStyleDetailsModel>(styleMainDetails, ref styleModel);
                    styleModel.ForegroundImage = styleMainDetails.ForegroundImage;
                    // Share text, logo and title are taken as a group. If any one of the three is
                    // null on the activity, all three come from a fixed default activity instead.
                    if (specialMain.ShareDescription == null || specialMain.ShareLogo == null || specialMain.ShareTitle == null)
                    {
                        // The default activity is read from the web cache first. On a miss it is
                        // loaded from the database and cached for one hour.
                        var defaultData = webCache.GetCache<SpecialMainEntity>("ActivityService_StoreSpecialMain_00cc8b02-4e1c-465e-aba8-a090f56451b9");
                        if (defaultData == null)
                        {
                            defaultData = new StoreSpecialMainBLL().GetEntity("00cc8b02-4e1c-465e-aba8-a090f56451b9");
                            webCache.WriteCache("ActivityService_StoreSpecialMain_00cc8b02-4e1c-465e-aba8-a090f56451b9", defaultData.ToJson(), DateTime.Now.AddHours(1));
                        }
                        if (defaultData != null)
                        {
                            styleModel.ShareDescription = defaultData.ShareDescription;
                            styleModel.ShareLogo = defaultData.ShareLogo;
                            styleModel.ShareTitle = defaultData.ShareTitle;
                        }
                    }
                    else
                    {
                        styleModel.ShareDescription = specialMain.ShareDescription;
                        styleModel.ShareLogo = specialMain.ShareLogo;
                        styleModel.ShareTitle = specialMain.ShareTitle;
                    }
                }
                #endregion
                resEntity.Data = new WisdomStoreWcfService.ResQueryProductListToc();
                resEntity.Data.StartDate = specialMain.StartDate.ToDate().ToString("yyyy-MM-dd HH:mm:ss");
                resEntity.Data.EndDate = specialMain.EndDate.ToDate().ToString("yyyy-MM-dd HH:mm:ss");
                resEntity.Data.Title = specialMain.SubTitle;
                resEntity.Data.StyleMainInfo = styleModel;
                // For the AS app only, products selling below cost are hidden. For example,
                // SellPrice 80 with CostPrice 100 is removed, while 100 against 100 is kept.
                if (Common.StoreCommon.GetCurrAppId(client) == (int)AppDataType.AS)
                {
                    resEntity.Data.ProductInfoList = productInfos.Where(x => x.SellPrice >= x.CostPrice).ToList();
                }
                else
                {
                    resEntity.Data.ProductInfoList = productInfos;
                }
                //存入缓存
                redisCache.WriteCache(resEntity.Data, key, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                resEntity.RecordCount = resEntity.Data.ProductInfoList.Count;
            }
            catch (Exception ex)
            {
                // The logged error carries the original message, the request serialized as JSON,
                // and the name of the current method. The message returned to the caller is then
                // replaced with a generic one.
                resEntity.Error(new Exception(ex.Message + ",ErrData:" + data.ToJson()), new StackTrace().GetFrame(0).GetMethod().Name);
                resEntity.Msg = "获取异常";
            }
            return resEntity;
        }

        /// <summary>
        /// 获取新人价主题样式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<WisdomStoreWcfService.ResLimitActivityFatModel> GetLimitActivityFatModel(WisdomStoreWcfService.ReqSpecialMainModel data)
        {
            Stopwatch stopwatch = CommonHelper.TimerStart();
            var result = new ResEntity<WisdomStoreWcfService.ResLimitActivityFatModel>();
            // Unlike the other operations here, verification only runs when the shared client
            // field is still null. Otherwise the previously stored client and its Code are reused.
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }

            // The whole result, including any error state, comes from ActivityInfo. Only the
            // elapsed time measured since the stopwatch started is added here.
            result = new ActivityInfo(client).GetLimitActivityFatModel(data);
            result.Costtime = CommonHelper.TimerEnd(stopwatch);
            return result;
        }

        #region 活动管理
        /// <summary>
        /// 获取活动通用样式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<WisdomStoreWcfService.ResCommonStyleParam>> GetCommonStyleParam(WisdomStoreWcfService.ReqCommonStyleParam data)
        {
            ResEntity<List<WisdomStoreWcfService.ResCommonStyleParam>> resEntity = new ResEntity<List<WisdomStoreWcfService.ResCommonStyleParam>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                resEntity.Error(client);
                return resEntity;
            }
            try
            {
                // A null request and an empty SpecialMainId are both treated as a missing
                // activity.
                if (string.IsNullOrEmpty(data?.SpecialMainId))
                {
                    resEntity.Code = EnumCode.Error;
                    resEntity.Msg = "活动不存在！";
                    return resEntity;
                }
                StoreStyleParamSettingBLL storeStyleParamSettingBLL = new StoreStyleParamSettingBLL();
                // Three sources are loaded: the activity's style parameter list, the customer's
                // activity-level style values, and the customer's saved overrides from the expand
                // table.
                var tempStyleList = storeStyleParamSettingBLL.GetStyleParam(new { specialMainId = data.SpecialMainId }.ToJson()).ToList();
                var specialStyle = storeStyleParamSettingBLL.GetSpecialParam(new { customerId = client.Data.CustomerId, activeDataId = data.SpecialMainId }.ToJson());
                var expand = new StoreChannelDetailsExpandBLL().GetList(new { customerId = client.Data.CustomerId, activeDataId = data.SpecialMainId }.ToJson()).ToList();
                foreach (var item in tempStyleList)
                {
                    // An override is matched by ParamKey. Only a null value means "no override",
                    // so an empty string saved as an override is still used.
                    var p = expand.Where(n => n.ParamKey == item.ParamKey).Select(n => n.ParamValue).FirstOrDefault();
                    // Five known keys fall back to the matching field of the customer's activity
                    // style when no override exists. For example, "ShareTitle" with no expand row
                    // takes specialStyle.ShareTitle. Any other key keeps the ParamValues it was
                    // loaded with.
                    switch (item.ParamKey)
                    {
                        case "ActivityTitle":
                            item.ParamValues = p == null ? specialStyle.Title : p;
                            break;
                        case "ShareTitle":
                            item.ParamValues = p == null ? specialStyle.ShareTitle : p;
                            break;
                        case "ShareLogo":
                            item.ParamValues = p == null ? specialStyle.ShareLogo : p;
                            break;
                        case "ActivityBanner":
                            item.ParamValues = p == null ? specialStyle.ForegroundImage : p;
                            break;
                        case "ActivityColor":
                            item.ParamValues = p == null ? specialStyle.BackgroundColor : p;
                            break;
                        default:
                            break;
                    }
                }
                resEntity.Data = tempStyleList;
            }
            catch (Exception ex)
            {
                resEntity.Error(ex);
            }
            return resEntity;
        }

        /// <summary>
        /// 保存活动扩展表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<bool> EditChannelDetailsExpand(WisdomStoreWcfService.ReqChannelDetailsExpand data)
        {
            ResValueEntity<bool> resEntity = new ResValueEntity<bool>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                resEntity.Error(client);
                return resEntity;
            }
            try
            {
                // The activity id and a non-empty Details list are both required, and every detail
                // needs a ParamId. Any violation returns an error before anything is written.
                if (data.ActiveDataId.IsEmpty())
                {
                    resEntity.Code = EnumCode.Error;
                    resEntity.Msg = "活动ID不能为空！";
                    return resEntity;
                }
                if (data.Details?.Count > 0)
                {
                    if (data.Details.Where(n => string.IsNullOrEmpty(n.ParamId)).Count() > 0)
                    {
                        resEntity.Code = EnumCode.Error;
                        resEntity.Msg = "活动ID、参数ID不能为空！";
                        return resEntity;
                    }
                }
                else
                {
                    resEntity.Code = EnumCode.Error;
                    resEntity.Msg = "参数配置不能为空！";
                    return resEntity;
                }
                List<ChannelDetailsExpandEntity> entities = new List<ChannelDetailsExpandEntity>();
                // Each detail becomes one expand row tagged with the request's activity and
                // channel detail ids. The key and value are copied from the detail.
                foreach (var item in data.Details)
                {
                    ChannelDetailsExpandEntity e = new ChannelDetailsExpandEntity()
                    {
                        ActiveDataId = data.ActiveDataId,
                        ChannelDetailId = data.ChannelDetailId,
                        ParamId = item.ParamId,
                        ParamKey = item.ParamKey,
                        ParamValue = item.ParamValues
                    };
                    entities.Add(e);
                }
                var expand = new StoreChannelDetailsExpandBLL().GetList(new { customerId = client.Data.CustomerId, activeDataId = data.ActiveDataId }.ToJson()).ToList();
                // Existing overrides for this customer and activity trigger a delete of all rows
                // for the channel detail id. The insert then replaces the whole set rather than
                // merging with it.
                if (expand.Count > 0)
                {
                    new StoreChannelDetailsExpandBLL().DeleteEntityByChannelDetailId(data.ChannelDetailId);
                }
                // The returned flag is the insert result. A failure in the delete or the insert
                // leaves Data false with the exception message.
                resEntity.Data = new StoreChannelDetailsExpandBLL().InsertEntity(entities);
                resEntity.Msg = "保存成功！";
            }
            catch (Exception ex)
            {
                resEntity.Code = EnumCode.Error;
                resEntity.Msg = ex.Message;
                resEntity.Data = false;
            }
            return resEntity;
        }

        /// <summary>
        /// 恢复默认
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<bool> RestoreDefault(WisdomStoreWcfService.ReqCommonStyleParam data)
        {
            ResValueEntity<bool> resEntity = new ResValueEntity<bool>();
            // This operation verifies with Verification2 rather than Verification, unlike the
            // others in this class.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                resEntity.Error(client);
                return resEntity;
            }
            try
            {
                if (string.IsNullOrEmpty(data?.ChannelDetailId))
                {
                    resEntity.Code = EnumCode.Error;
                    resEntity.Msg = "活动不存在！";
                    resEntity.Data = false;
                    return resEntity;
                }
                Utils.Info("ActivityService.RestoreDefault", "恢复默认配置:ChannelDetailId:" + data.ChannelDetailId);
                // Deleting every expand row for the channel detail id makes GetCommonStyleParam
                // fall back to the activity's own style values.
                resEntity.Data = new StoreChannelDetailsExpandBLL().DeleteEntityByChannelDetailId(data.ChannelDetailId);
                resEntity.Msg = "恢复成功！";
            }
            catch (Exception ex)
            {
                resEntity.Error(ex);
            }
            return resEntity;
        }

        /// <summary>
        /// 获取个性化活动配置可用样式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<WisdomStoreWcfService.CustomActivityStyleModel>> GetCustomActivityStyle(WisdomStoreWcfService.ReqCustomActivityStyle data)
        {
            ResEntity<List<WisdomStoreWcfService.CustomActivityStyleModel>> resEntity = new ResEntity<List<WisdomStoreWcfService.CustomActivityStyleModel>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                resEntity.Error(client);
                return resEntity;
            }
            try
            {
                StoreSpecialStyleMainBLL storeSpecialStyle = new StoreSpecialStyleMainBLL();
                // Styles are loaded for categories 1 through 11. Each one is then labelled with
                // the LimitActivity category, whatever category it was loaded with.
                var styleList = storeSpecialStyle.GetStyleList(new { categoryId = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 } }.ToJson()).ToList();
                StoreStyleParamSettingBLL storeStyleParamSettingBLL = new StoreStyleParamSettingBLL();
                foreach (var item in styleList)
                {
                    var styleParams = storeStyleParamSettingBLL.GetStyleParamByStyleMainId(item.StyleMainId).ToList();
                    item.CategoryId = (int)CustomSpecialMainCategory.LimitActivity;
                    // Every style except this one fixed id gets its product display options from
                    // the JSON in its "ProductDisplay" parameter. The list stays null when that
                    // parameter is absent.
                    if (item.StyleMainId != "EFD93E66-2BA5-441E-A16A-4EF960CFA867")
                    {
                        item.CommonStyleParamList = styleParams.Where(n => n.ParamKey == "ProductDisplay").FirstOrDefault()?.ParamValues.ToObject<List<WisdomStoreWcfService.ProductDisplayModel>>();
                    }
                }
                // Channel codes "3" and "4" receive the list without the fixed style. All other
                // codes, including null, get every style.
                switch (data.ChannelCode)
                {
                    case "3":
                    case "4":
                        styleList = styleList.Where(n => n.StyleMainId != "EFD93E66-2BA5-441E-A16A-4EF960CFA867").ToList();
                        break;
                    default:
                        break;
                }
                resEntity.Data = styleList;
                resEntity.Msg = "查询成功！";
            }
            catch (Exception ex)
            {
                resEntity.Error(ex);
            }
            return resEntity;
        }

        /// <summary>
        /// 获取个性化活动列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<WisdomStoreWcfService.CustomActivityModel>> GetCustomActivityList(WisdomStoreWcfService.ReqQuCustomActivity data)
        {
            ResEntity<List<WisdomStoreWcfService.CustomActivityModel>> resEntity = new ResEntity<List<WisdomStoreWcfService.CustomActivityModel>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                resEntity.Error(client);
                return resEntity;
            }
            try
            {
                // The activities are loaded for the verified customer only. Products are then
                // filled in per activity, with one product query per activity.
                resEntity.Data = new StoreCustomSpecialMainBLL().GetCustomActivityList(new { customerId = client.Data.CustomerId }.ToJson()).ToList();
                foreach (var item in resEntity.Data)
                {
                    var specialProductList = new StoreCustomSpecialProductBLL().GetSpecialProductList(new { specialMainId = item.SpecialMainId }.ToJson()).ToList();
                    // Activities that have no linked products are skipped, so their Products keep
                    // the value they were loaded with.
                    if (specialProductList?.Count > 0)
                    {
                        // The search combines the caller's keyword, the customer, the GIA
                        // main-stone mark and the activity's linked product ids. It is passed to
                        // GetCustomActivityProduct to build the activity's product list.
                        var newData = new WisdomStoreWcfService.ProductSearch()
                        {
                            SearchString = data.Keyword,
                            CustomerId = client.Data.CustomerId,
                            MainStoneMark = (int)ProductCertificate.GIA,
                            ProductId = specialProductList.Select(n => n.DataId).ToList()
                        };
                        item.Products = GetCustomActivityProduct(newData);
                    }
                }
                resEntity.Msg = "查询成功！";
            }
            catch (Exception ex)
            {
                resEntity.Error(ex);
            }
            return resEntity;
        }
        #endregion
    }
}
