/*
 * Builds the category tiles for one page section of the mini-program home screen, chosen by the
 * request's DataType, and caches the finished response in Redis per customer, app, main-stone mark
 * and DataType. Each call verifies the caller first, then returns a cached response if it has
 * category entries. Otherwise one branch fills a ResIndexGeneralCategoryData with category
 * entries. Each entry carries a display name, an optional image, a sort order, a stock count in
 * CategoryValue, and a JSON SearchParam for the product search. Most branches drop entries whose
 * stock count is zero. A result is written back to the cache only when it has entries and the
 * branch left caching enabled.
 */
using Learun.Cache;
using Learun.Cache.Base;
using Learun.Util;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;

namespace TALBEREN.Application.ToolWcfService
{
	/// <summary>
	/// 描述：智慧门店小程序 V2
	/// </summary>
	public partial class StoreDataV2 : IStoreDataV2
	{
		#region IStoreDataV2

        /// <summary>
        /// 获取（ToB、ToC小程序）分类相关大分类列表(包含宝石分类和小分类)
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResEntity<ResIndexGeneralCategoryData> GetIndexGeneralCategoryList(ReqInlayCategory data)
        {
            // The response object is returned on every path, including the early failure returns
            // and the catch block.
            ResEntity<ResIndexGeneralCategoryData> res = new ResEntity<ResIndexGeneralCategoryData>();

            // Verification result is stored in the shared this.client field, which later calls
            // (GetUser, GetCurrAppId, AppId lookups, the role check) read, so it must run before
            // anything else.
            client = new VerificationHelp().Verification();

            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            // Started before validation so every return path, including cache hits and errors, can
            // report elapsed time in Costtime.
            Stopwatch sw = CommonHelper.TimerStart();

            try
            {
                string key = "";

                // Stays true except in the V2IndexCategoryList branch when no usable list is
                // found, which keeps that empty result out of the response cache.
                bool cacheMark = true;

                // This local client holds the user from TjCommon.GetUser and shadows the field for
                // the rest of the block, so CustomerId reads use it while this.client is still
                // passed explicitly where the verification result is needed.
                var client = TjCommon.GetUser(this.client);

                int currAppId = StoreCommon.GetCurrAppId(this.client);

                // The cache key starts with customer id and current app id, so ToB and ToC callers
                // of the same customer never share a cached response; a null user gives an empty
                // customer segment rather than an exception.
                key = string.Format("ToolWcfService_StoreData_GetIndexGeneralCategoryList_{0}_{1}", client?.CustomerId, currAppId);

                // A null request or a missing DataType returns an error before any cache or data
                // access, and nothing is cached.
                if (data.IsEmpty() || data.DataType.IsEmpty())
                {
                    res.Msg = "请求对象不能为空！";

                    res.Code = EnumCode.Error;

                    res.Costtime = CommonHelper.TimerEnd(sw);

                    return res;
                }

                // The request's MainStoneMark is overwritten before it goes into the key, so the
                // key segment and the HomePage and V2IndexClassificationList queries see MainMark
                // whatever the caller sent.
                data.MainStoneMark = EnumMainStoneMark.MainMark;

                // Example key shape: prefix_customerId_appId_mainStoneMark_dataType, so each
                // DataType is cached separately.
                key += string.Format("_{0}_{1}", data.MainStoneMark, data.DataType);

                if (cacheMark)
                {
                    // A hit is returned only when it holds at least one category entry; an empty
                    // or null cached value falls through and is rebuilt.
                    ResEntity<ResIndexGeneralCategoryData> resCache = redisCache.GetCache<ResEntity<ResIndexGeneralCategoryData>>(key);

                    if (resCache != null && resCache.Data?.CategoryData?.Count > 0)
                    {
                        // Costtime in the cached object is replaced, so the caller sees this
                        // call's time, not the time stored when it was written.
                        resCache.Costtime = CommonHelper.TimerEnd(sw);

                        return resCache;
                    }
                }

                // Container filled by whichever DataType branch runs; an unmatched DataType leaves
                // it with no CategoryData, so it is returned empty and not cached.
                ResIndexGeneralCategoryData pCGeneralCategoryData = new ResIndexGeneralCategoryData();

                List<ResGeneralCategoryData> resGeneralCategoryData = new List<ResGeneralCategoryData>();

                // Shared by most branches; the GoldTypeList branch also uses a separate
                // DataCenterV3 instance for its stock counts.
                DataCenter dataCenter = new DataCenter();

                // HomePage: five fixed category entries, each counted by summing Nums over rows of
                // the customer's category stock list with the same CategoryId.
                if (data.DataType == EnumProductDataType.HomePage)
                {
                    var tempV = "v20231030";

                    // Fetched once and reused by all five entries; the customer id comes from the
                    // local user, so a null user here throws and lands in the catch block.
                    var dt = dataCenter.GetProductCategoryList(new StoreBaseEntity() { MainStoneMark = data.MainStoneMark, CustomerId = client.CustomerId });

                    // Image URL is the aliossUrl config base plus a versioned folder and the
                    // category id, with a v= value from Str.GenUniqueText; because the whole
                    // response is cached, that value is reused until the cache entry expires.
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "00becac6-1526-4e55-86aa-056cc26cec6d",
                        CategoryName = "戒指",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{tempV}/00becac6-1526-4e55-86aa-056cc26cec6d.png?v={Str.GenUniqueText()}",
                        Sort = 1,
                        SearchParam = new
                        {
                            CategoryId = new List<string>() { "00becac6-1526-4e55-86aa-056cc26cec6d" },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "CategoryId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.CategoryId == "00becac6-1526-4e55-86aa-056cc26cec6d").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    // Same shape as the first entry; only the id, name and Sort differ, and the id
                    // appears three times (image, SearchParam, count filter) so all three must
                    // change together.
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "947146c3-f7ee-45ab-aa5b-980c8e643a9f",
                        CategoryName = "套链",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{tempV}/947146c3-f7ee-45ab-aa5b-980c8e643a9f.png?v={Str.GenUniqueText()}",
                        Sort = 2,
                        SearchParam = new
                        {
                            CategoryId = new List<string> { "947146c3-f7ee-45ab-aa5b-980c8e643a9f" },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "CategoryId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.CategoryId == "947146c3-f7ee-45ab-aa5b-980c8e643a9f").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "86c97adf-7cbd-47b8-8c74-f476485ffc61",
                        CategoryName = "吊坠",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{tempV}/86c97adf-7cbd-47b8-8c74-f476485ffc61.png?v={Str.GenUniqueText()}",
                        Sort = 3,
                        SearchParam = new
                        {
                            CategoryId = new List<string> { "86c97adf-7cbd-47b8-8c74-f476485ffc61" },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "CategoryId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.CategoryId == "86c97adf-7cbd-47b8-8c74-f476485ffc61").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "29ddb2ae-afb7-446a-a519-9a4c3aefac20",
                        CategoryName = "手链",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{tempV}/29ddb2ae-afb7-446a-a519-9a4c3aefac20.png?v={Str.GenUniqueText()}",
                        Sort = 4,
                        SearchParam = new
                        {
                            CategoryId = new List<string> { "29ddb2ae-afb7-446a-a519-9a4c3aefac20" },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "CategoryId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.CategoryId == "29ddb2ae-afb7-446a-a519-9a4c3aefac20").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead",
                        CategoryName = "耳饰",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{tempV}/8ee38202-e31e-40d0-b0e3-5c59a1cd9ead.png?v={Str.GenUniqueText()}",
                        Sort = 5,
                        SearchParam = new
                        {
                            CategoryId = new List<string>() { "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead" },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "CategoryId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.CategoryId == "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead").Sum(y => y.Nums),
                        Unit = "件"
                    });


                    // LineImgNum tells the client how many tiles per row; five here matches the
                    // five fixed entries.
                    pCGeneralCategoryData.LineImgNum = 5;
                    pCGeneralCategoryData.ImgMark = EnumCategoryImageType.Rectangle;
                    // Categories with no stock are removed, so the response can hold fewer than
                    // five entries or none, and an empty list is not cached.
                    pCGeneralCategoryData.CategoryData = resGeneralCategoryData?
                        .Where(t => t.CategoryValue > 0).ToList();
                }
                else if (data.DataType == EnumProductDataType.V2IndexCategoryList)
                {
                    // Second cache layer holding only the raw category list, keyed by customer and
                    // app id but not by DataType or main-stone mark.
                    var cacheKey = $"ToolWcfService_StoreData_GetV2IndexCategoryList_{client?.CustomerId}_{StoreCommon.GetCurrAppId(this.client)}";

                    resGeneralCategoryData = redisCache.GetCache<List<ResGeneralCategoryData>>(cacheKey);

                    // On a miss or an empty cached list the list is rebuilt from the category
                    // model table.
                    if (!resGeneralCategoryData.IsNotEmptyList())
                    {
                        resGeneralCategoryData = new List<ResGeneralCategoryData>();

                        // Only top-level categories (ParentId "0") are used, ordered by SortCode,
                        // which also becomes each entry's Sort.
                        var dt = dataCenter.GetV2CategoryModelList().Where(t => t.ParentId == "0").OrderBy(t => t.SortCode).ToList();

                        // Counts here use CombinedMark and the caller's AppId, unlike the HomePage
                        // branch, so the same category can show a different number.
                        var goldByData = dataCenter.GetProductCategoryList(new StoreBaseEntity() { AppId = this.client.AppId, MainStoneMark = EnumMainStoneMark.CombinedMark, CustomerId = client.CustomerId });

                        ResGeneralCategoryData itemModel = new ResGeneralCategoryData();

                        foreach (var item in dt)
                        {
                            // Null rows or rows without a CategoryId are skipped.
                            if (!item.IsEmpty() && !item.CategoryId.IsEmpty())
                            {
                                itemModel = new ResGeneralCategoryData()
                                {
                                    CategoryName = item.CategoryName,
                                    ImageUrl = item.ImageUrl,
                                    Sort = item.SortCode.ToInt(),
                                    CategoryId = item.CategoryId,
                                    SearchParam = new { CategoryId = new List<string> { item.CategoryId } }.ToJson(),
                                    CategoryValue = goldByData.Where(t => t.CategoryId == item.CategoryId).Sum(t => t.Nums).ToInt(),
                                    Unit = "件"
                                };

                                // Only categories with stock are kept, so the inner cache never
                                // holds zero-count entries.
                                if (itemModel.CategoryValue > 0)
                                {
                                    resGeneralCategoryData.Add(itemModel);
                                }
                            }
                        }

                        // Inner list expiry comes from the LongDataExpireTime config value in
                        // minutes, separate from the ZJDataInfoV2 setting used for the outer
                        // response cache.
                        redisCache.WriteCache(resGeneralCategoryData, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                    }

                    // ToB and ToC get the same list passed through
                    // ConvertMethod.GetTempCategoryData with different version strings; any other
                    // app id, or an empty list, falls to the else branch.
                    if (resGeneralCategoryData.IsNotEmptyList() && currAppId == AppIdMarkEnum.ToB)
                    {
                        resGeneralCategoryData = ConvertMethod.GetTempCategoryData(resGeneralCategoryData, "v20231227").ToList();
                        pCGeneralCategoryData.CategoryName = "ToB 款式";
                        pCGeneralCategoryData.LineImgNum = 4;
                        pCGeneralCategoryData.CategoryData = resGeneralCategoryData;
                        res.Data = pCGeneralCategoryData;
                    }
                    else if (resGeneralCategoryData.IsNotEmptyList() && currAppId == AppIdMarkEnum.ToC)
                    {
                        resGeneralCategoryData = ConvertMethod.GetTempCategoryData(resGeneralCategoryData, "v20230522").ToList();
                        pCGeneralCategoryData.CategoryName = "ToC 款式";
                        pCGeneralCategoryData.LineImgNum = 4;
                        pCGeneralCategoryData.CategoryData = resGeneralCategoryData;
                        res.Data = pCGeneralCategoryData;
                    }
                    else
                    {
                        cacheMark = false;

                        res.Data = null;
                    }
                }
                else if (data.DataType == EnumProductDataType.V2IndexClassificationList)
                {
                    // V2IndexClassificationList: two fixed entries filtered by CategoryItemId
                    // rather than CategoryId, each with a subtitle in SubCategoryName.
                    var tempV = "v20231030";

                    // Item-level stock list; counts sum Nums over rows with a matching
                    // CategoryItemId.
                    var dt = dataCenter.GetProductCategoryItemList(new StoreBaseEntity() { MainStoneMark = data.MainStoneMark, CustomerId = client.CustomerId });

                    // SearchParam names CategoryItemId as the condition field, so the list page
                    // filters on the same id used for the count.
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "清新排戒",
                        SubCategoryName = "千变万化的时尚",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{tempV}/016e6c21-ae84-4bd2-89b2-f1424e218d47.png?v={Str.GenUniqueText()}",
                        Sort = 1,
                        SearchParam = new
                        {
                            CategoryItemId = new List<string> { "016e6c21-ae84-4bd2-89b2-f1424e218d47" },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "CategoryItemId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.CategoryItemId == "016e6c21-ae84-4bd2-89b2-f1424e218d47").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "情侣对戒",
                        SubCategoryName = "呵护爱情 守护完美",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{tempV}/ff297916-d1fd-4df4-85ff-637ed29a637d.png?v={Str.GenUniqueText()}",
                        Sort = 2,
                        SearchParam = new
                        {
                            CategoryItemId = new List<string> { "ff297916-d1fd-4df4-85ff-637ed29a637d" },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "CategoryItemId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.CategoryItemId == "ff297916-d1fd-4df4-85ff-637ed29a637d").Sum(y => y.Nums),
                        Unit = "件"
                    });


                    // Two tiles per row for the two fixed entries; zero-stock entries are dropped
                    // below.
                    pCGeneralCategoryData.LineImgNum = 2;
                    pCGeneralCategoryData.ImgMark = EnumCategoryImageType.Rectangle;
                    pCGeneralCategoryData.CategoryData = resGeneralCategoryData?
                        .Where(t => t.CategoryValue > 0).ToList();
                }
                else if (data.DataType == EnumProductDataType.GoldQualityType)
                {
                    // GoldQualityType: four gold-colour entries counted from stock rows by
                    // ClassificationId, with images under a Classification folder named by the
                    // classification id.
                    var tempV = "v20231028";

                    // MainMark is set directly here rather than taken from the request, and a null
                    // user gives a null CustomerId instead of throwing.
                    ProductSearch pSearch = new ProductSearch() { CustomerId = client?.CustomerId, MainStoneMark = EnumMainStoneMark.MainMark };

                    var dt = dataCenter.GetProductStockNums(pSearch, new StoreBaseEntity() { AppId = this.client.AppId });

                    // Each entry also carries a BackgroundColor hex string for the tile.
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K白",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/Classification/{tempV}/{EnumClassification.AU750White}.png?v={Str.GenUniqueText()}",
                        BackgroundColor = "#f0f3ff",
                        Sort = 1,
                        SearchParam = new
                        {
                            ClassificationId = new List<string> { EnumClassification.AU750White },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "ClassificationId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.ClassificationId == EnumClassification.AU750White).Sum(y => y.Nums),
                        Unit = "件"
                    });
                    // This entry covers two classification ids; the SearchParam list and the count
                    // filter name the same two ids, so the number shown matches what the search
                    // returns.
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K黄",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/Classification/{tempV}/{EnumClassification.AU750Yellow}.png?v={Str.GenUniqueText()}",
                        BackgroundColor = "#fff7e3",
                        Sort = 2,
                        SearchParam = new
                        {
                            ClassificationId = new List<string> { EnumClassification.AU750Yellow, EnumClassification.AU750GoldenYellow },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "ClassificationId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.ClassificationId == EnumClassification.AU750Yellow || x.ClassificationId == EnumClassification.AU750GoldenYellow).Sum(y => y.Nums),
                        Unit = "件"
                    });
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K红",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/Classification/{tempV}/{EnumClassification.AU750Red}.png?v={Str.GenUniqueText()}",
                        BackgroundColor = "#faede3",
                        Sort = 3,
                        SearchParam = new
                        {
                            ClassificationId = new List<string> { EnumClassification.AU750Red },
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "ClassificationId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => x.ClassificationId == EnumClassification.AU750Red).Sum(y => y.Nums),
                        Unit = "件"
                    });
                    // Four classification ids grouped into one entry; the same list object feeds
                    // both the SearchParam and the Contains count below, so editing it updates
                    // both.
                    List<string> Fensebb = new List<string> { "47077632-fe72-46fe-9803-8efe79d04f5d", "54a34e74-c85c-4989-9530-0fcd833f88ea", "6d1d6ced-1d76-45a3-9080-5b5ce333bf86", "73874631-12b2-4625-8363-7d69bc35f341" };
                    // The image name uses EnumClassification.AU750Fense, which is not one of the
                    // ids in the filter list.
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K分色",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/Classification/{tempV}/{EnumClassification.AU750Fense}.png?v={Str.GenUniqueText()}",
                        BackgroundColor = "#faede3",
                        Sort = 4,
                        SearchParam = new
                        {
                            ClassificationId = Fensebb,
                            StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                            ConditionField = new List<string> { "ClassificationId" },
                            DataMold = (int)EnumConditionDataMold.Partial,
                        }.ToJson(),
                        CategoryValue = dt.Where(x => Fensebb.Contains(x.ClassificationId)).Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // Entries with zero stock are removed after this block, so fewer than four
                    // tiles may be returned.
                    pCGeneralCategoryData.CategoryName = "金成色";
                    pCGeneralCategoryData.LineImgNum = 4;
                    pCGeneralCategoryData.ImgMark = EnumCategoryImageType.Rectangle;
                    pCGeneralCategoryData.CategoryData = resGeneralCategoryData?
                        .Where(t => t.CategoryValue > 0).ToList();
                }
                else if (data.DataType == EnumProductDataType.GoldTypeList || data.DataType == EnumProductDataType.GoldByList)
                {
                    // GoldTypeList and GoldByList share one build: one entry per enabled price
                    // relation, counted from CombinedMark stock rows.
                    ProductSearch pSearch = new ProductSearch() { CustomerId = client?.CustomerId, MainStoneMark = EnumMainStoneMark.CombinedMark };

                    StoreBaseEntity storeBaseModel = new StoreBaseEntity() { AppId = this.client.AppId };

                    // This branch reads stock counts through DataCenterV3, while the tag count and
                    // shop search settings later still use the shared dataCenter.
                    var dt = new DataCenterV3().GetProductStockNums(pSearch, storeBaseModel);

                    // Only enabled relations with a PriceMechanismId are kept, ordered by
                    // CreateDate, which sets the order of entries and their Sort values.
                    var dtList = GoldNameHeper.GetPriceRelationList()
                        .Where(t => t.PriceMechanismId.IsNotEmpty() && t.EnabledMark == EnumEnabledMark.Available)
                        .OrderBy(t => t.CreateDate);

                    ResGeneralCategoryData categoryData = new ResGeneralCategoryData();

                    // Sort advances only for relations that reach the end of the loop body; a
                    // skipped relation does not use a number, but a zero-stock one does. Example:
                    // relations A, JTJJ, B with stock 0, C get Sort 1, none, 2 (then dropped), 3.
                    int sort = 1;

                    // Result of a customer-role check for one channel; true changes the ToC
                    // gold-type handling further down.
                    bool tjMark = new ZJCommonInfo(this.client).GetCustomerRoleMark(new ReqCustomerRole()
                    {
                        ChannelId = EnumHomeCustomerRoleAuthRuleChannelIdKey.Four9ToThree9Mark,
                    }).Data.ToBool();

                    foreach (var item in dtList)
                    {
                        // Each entry starts with the relation's ParameterB as display name; the
                        // branches below set its id, count and SearchParam.
                        categoryData = new ResGeneralCategoryData()
                        {
                            PriceMechanismId = item.PriceMechanismId,
                            CategoryName = item.ParameterB,
                            Sort = sort,
                            Unit = "件"
                        };

                        // These two mechanisms never get their own entry; comparison uses the
                        // upper-cased id. Stock under the 5D mechanism is counted inside the 3D
                        // entry instead.
                        if (EnumPriceMechanism.PriceMechanismJTJJ == item.PriceMechanismId.ToUpper()
                            || EnumPriceMechanism.PriceMechanism5D == item.PriceMechanismId.ToUpper())
                        {
                            continue;
                        }

                        // The branch order matters: these three mechanism checks come before the
                        // GoldTypeId and ClassificationId checks, so a relation with one of these
                        // ids uses the fixed id below even if it also carries a gold type.
                        if (EnumPriceMechanism.PriceMechanismJPHJ == item.PriceMechanismId)
                        {
                            categoryData.CategoryId = TALBEREN.Application.ToolEntity.EnumMainTagMark.SpecialOffer;

                            categoryData.SearchParam = new
                            {
                                Tags = new List<string> { categoryData.CategoryId },
                                DataType = 0,
                            }.ToJson();

                            // This count comes from a tag stock query, not from the stock rows in
                            // dt.
                            categoryData.CategoryValue = dataCenter.GetProductTagsStockNums(storeBaseModel);
                        }
                        else if (EnumPriceMechanism.PriceMechanismCPSC == item.PriceMechanismId)
                        {
                            // A fixed id string is used here rather than the relation's own gold
                            // type id, and the same string goes into GoldTypeIds in the
                            // SearchParam.
                            categoryData.CategoryId = "3468aee7-05a6-4891-9981-3b368860edc7-2";

                            categoryData.SearchParam = new
                            {
                                GoldTypeIds = new List<string> { categoryData.CategoryId },
                                DataType = 0,
                            }.ToJson();

                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanismCPSC).Sum(y => y.Nums);
                        }
                        else if (EnumPriceMechanism.AU750PriceMechanism == item.PriceMechanismId)
                        {
                            // Count covers every stock row of the 18K gold type, regardless of
                            // price mechanism.
                            categoryData.CategoryId = EnumGoldType.GoldTypeId18K;

                            categoryData.SearchParam = new
                            {
                                GoldTypeIds = new List<string> { EnumGoldType.GoldTypeId18K },
                                DataType = 0,
                            }.ToJson();

                            categoryData.CategoryValue = dt.Where(x => x.GoldTypeId == EnumGoldType.GoldTypeId18K).Sum(y => y.Nums);
                        }
                        else if (item.GoldTypeId.IsNotEmpty())
                        {
                            // Lower-cased before use, so the count filter below only matches stock
                            // rows whose GoldTypeId is stored lower-case.
                            categoryData.CategoryId = item.GoldTypeId.ToLower();

                            // Default count for a gold-type relation: rows with the same mechanism
                            // and gold type. For GoldTypeId99999 this default stays; other gold
                            // types recompute it below.
                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == item.PriceMechanismId && x.GoldTypeId == categoryData.CategoryId).Sum(y => y.Nums);

                            categoryData.SearchParam = new
                            {
                                GoldTypeIds = new List<string> { categoryData.CategoryId },
                                DataType = 0,
                            }.ToJson();

                            if (categoryData.CategoryId != EnumGoldType.GoldTypeId99999)
                            {
                                // For ToC callers with the role flag, only the GoldTypeId999 entry
                                // survives; every other gold type is skipped without advancing
                                // sort.
                                if (tjMark && currAppId == AppIdMarkEnum.ToC)
                                {
                                    if (!categoryData.CategoryId.IsNotEmpty() || categoryData.CategoryId != EnumGoldType.GoldTypeId999)
                                    {
                                        continue;
                                    }

                                    // && binds tighter than ||, so this sums rows that are (AU999
                                    // classification and gold type 999) or (gold type 9999 under
                                    // AUPriceMechanism), merging both into the 999 tile.
                                    categoryData.CategoryValue = dt.Where(x => x.ClassificationId == EnumClassification.AU999 && x.GoldTypeId == EnumGoldType.GoldTypeId999 || x.GoldTypeId == EnumGoldType.GoldTypeId9999 && x.PriceMechanismId == EnumPriceMechanism.AUPriceMechanism).Sum(y => y.Nums);
                                }
                                else
                                {
                                    // Without the role flag, or for ToB, the 999 and 9999 counts
                                    // stay separate: the 999 entry counts AU999 rows and every
                                    // other gold type counts 9999 rows under AUPriceMechanism.
                                    if (categoryData.CategoryId.IsNotEmpty() && categoryData.CategoryId == EnumGoldType.GoldTypeId999)
                                    {
                                        categoryData.CategoryValue = dt.Where(x => x.ClassificationId == EnumClassification.AU999 && x.GoldTypeId == EnumGoldType.GoldTypeId999).Sum(y => y.Nums);
                                    }
                                    else
                                    {
                                        // This count ignores the entry's own gold type id, so any
                                        // non-999 gold-type entry reaching here shows the 9999
                                        // count.
                                        categoryData.CategoryValue = dt.Where(x => x.GoldTypeId == EnumGoldType.GoldTypeId9999 && x.PriceMechanismId == EnumPriceMechanism.AUPriceMechanism).Sum(y => y.Nums);
                                    }
                                }
                            }
                        }
                        else if (item.ClassificationId.IsNotEmpty())
                        {
                            // Relations with a classification id but no gold type are counted by
                            // price mechanism, not by classification.
                            categoryData.CategoryId = item.ClassificationId;

                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);

                            categoryData.SearchParam = (new { ClassificationIds = new List<string> { categoryData.CategoryId }, DataType = 0 }).ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanism5G)
                        {
                            // The 5G, GF, PT950 and JXY branches share one pattern: a fixed
                            // classification id, a count by the relation's mechanism, and a
                            // ClassificationIds SearchParam.
                            categoryData.CategoryId = EnumClassification.AU5G;

                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);

                            categoryData.SearchParam = (new { ClassificationIds = new List<string> { categoryData.CategoryId }, DataType = 0 }).ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismGF)
                        {
                            categoryData.CategoryId = EnumClassification.AUGF;

                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);

                            categoryData.SearchParam = (new { ClassificationIds = new List<string> { categoryData.CategoryId }, DataType = 0 }).ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanism3D)
                        {
                            // Only the display name differs by app: ToB shows a combined label,
                            // while both apps count 3D and 5D rows together.
                            if (currAppId == AppIdMarkEnum.ToB)
                            {
                                categoryData.CategoryName = "3D&5D";
                            }

                            categoryData.CategoryId = EnumClassification.AU3D;

                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanism3D || x.PriceMechanismId == EnumPriceMechanism.PriceMechanism5D).Sum(y => y.Nums);

                            categoryData.SearchParam = (new { ClassificationIds = new List<string> { categoryData.CategoryId }, DataType = 0 }).ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950)
                        {
                            categoryData.CategoryId = EnumClassification.PT950;

                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);

                            categoryData.SearchParam = (new { ClassificationIds = new List<string> { categoryData.CategoryId }, DataType = 0 }).ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismJXY)
                        {
                            categoryData.CategoryId = EnumClassification.AUJXY;

                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);

                            categoryData.SearchParam = (new { ClassificationIds = new List<string> { categoryData.CategoryId }, DataType = 0 }).ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismUnit)
                        {
                            // The mechanism id itself is used as the category id and placed in
                            // ClassificationIds.
                            categoryData.CategoryId = EnumPriceMechanism.PriceMechanismUnit;

                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);

                            categoryData.SearchParam = (new { ClassificationIds = new List<string> { categoryData.CategoryId }, DataType = 0 }).ToJson();
                        }
                        else
                        {
                            // Fallback: the mechanism id becomes the category id and the count is
                            // by mechanism.
                            categoryData.CategoryValue = dt.Where(x => x.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);

                            categoryData.CategoryId = item.PriceMechanismId;
                            categoryData.SearchParam = (new { ClassificationIds = new List<string> { categoryData.CategoryId }, DataType = 0 }).ToJson();
                            // These two mechanisms replace the SearchParam with a StyleId filter
                            // and mark the entry to jump to a list page with its own DataType.
                            if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismZSXQ)
                            {
                                categoryData.JumpType = EnumCategoryDataJumpType.JumpList;
                                categoryData.DataType = EnumProductDataType.TALBEREN;
                                categoryData.SearchParam = (new { StyleId = new List<string> { item.PriceMechanismId }, ConditionField = 1 }).ToJson();
                            }
                            else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismTJDZ)
                            {
                                categoryData.JumpType = EnumCategoryDataJumpType.JumpList;
                                categoryData.DataType = EnumProductDataType.SpecialJB;
                                categoryData.SearchParam = (new { StyleId = new List<string> { item.PriceMechanismId }, ConditionField = 1 }).ToJson();
                            }
                        }

                        // Every category id is lower-cased before filtering, so later matching in
                        // GetMatchingCategoryData sees lower-case ids.
                        if (categoryData.CategoryId.IsNotEmpty())
                        {
                            categoryData.CategoryId = categoryData.CategoryId.ToLower();
                        }

                        // Zero-stock entries are dropped; JTJJ and 5D never reach here.
                        if (categoryData.CategoryValue > 0)
                        {
                            resGeneralCategoryData.Add(categoryData);
                        }

                        sort++;
                    }
                    
                    
                    // Any app id other than ToC takes the ToB path, including unknown ones.
                    if (currAppId != AppIdMarkEnum.ToC)
                    {
                        resGeneralCategoryData = ConvertMethod.GetTempCategoryData(resGeneralCategoryData, "v20231227", EnumHomeCategoryKey.ClassificationKey).ToList();
                        pCGeneralCategoryData.CategoryName = "ToB 金特色品类";
                        pCGeneralCategoryData.LineImgNum = 4;

                        // Only GoldByList on the ToB path is narrowed by the customer's shop
                        // search settings; GoldTypeList returns the full converted list.
                        if (data.DataType == EnumProductDataType.GoldByList)
                        {
                            // Settings are read for the customer and limited to the GoldByKey
                            // category before matching.
                            var searchSetting = dataCenter.GetShopSearchSetting(new { CustomerId = client?.CustomerId }.ToJson()).Where(t => t.CategoryId == EnumHomeCategoryKey.GoldByKey).ToList();

                            resGeneralCategoryData = OwnDataConvert.GetMatchingCategoryData(resGeneralCategoryData, searchSetting);

                            pCGeneralCategoryData.CategoryName = "ToB 开放金特色";
                        }

                        pCGeneralCategoryData.CategoryData = resGeneralCategoryData;
                    }
                    else
                    {
                        // ToC always narrows by the shop search settings, whatever the DataType of
                        // the two.
                        resGeneralCategoryData = ConvertMethod.GetTempCategoryData(resGeneralCategoryData, "v20230522", EnumHomeCategoryKey.ClassificationKey).ToList();

                        var searchSetting = dataCenter.GetShopSearchSetting(new { CustomerId = client?.CustomerId }.ToJson()).Where(t => t.CategoryId == EnumHomeCategoryKey.GoldByKey).ToList();

                        resGeneralCategoryData = OwnDataConvert.GetMatchingCategoryData(resGeneralCategoryData, searchSetting);

                        pCGeneralCategoryData.CategoryName = "ToC 金特色品类";
                        pCGeneralCategoryData.LineImgNum = 4;
                        pCGeneralCategoryData.CategoryData = resGeneralCategoryData;
                    }
                }
                else if (data.DataType == EnumProductDataType.SpecialJbEntry)
                {
                    // SpecialJbEntry: fixed carat-weight shortcuts, shown only when the customer's
                    // setting for the TJDZ mechanism is open.
                    var dtList = dataCenter.GetShopSearchSetting(new { CustomerId = client?.CustomerId }.ToJson()).Where(t => t.CategoryId == EnumHomeCategoryKey.GoldByKey).ToList();

                    // With no matching setting row this is null, which is not Open, so the entry
                    // is treated as closed.
                    var zsSetting = dtList.Where(t => t.PriceMechanismId == EnumPriceMechanism.PriceMechanismTJDZ).FirstOrDefault()?.PriceAddMark;

                    // A closed setting returns Success with a message and no data, and nothing is
                    // cached; once an open result is cached, the cache check at the top returns it
                    // without reading the setting again until expiry.
                    if (zsSetting != EnumZJCategoryOpenMark.Open)
                    {
                        res.Msg = "暂未开放！";

                        res.Code = EnumCode.Success;

                        res.Costtime = CommonHelper.TimerEnd(sw);

                        return res;
                    }

                    // These entries have no CategoryValue and are not filtered by stock, so all
                    // five are always returned when open.
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "20分特价",
                        Sort = 1,
                        SearchParam = (new { CaratWeight = new List<decimal> { 0.2m }, PriceMechanism = new List<string>() { TALBEREN.Application.ToolEntity.EnumPriceMechanism.PriceMechanismTJDZ }, DataType = 1 }).ToJson(),
                        Unit = "件"
                    });

                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "30分特价",
                        Sort = 2,
                        SearchParam = (new { CaratWeight = new List<decimal> { 0.3m }, PriceMechanism = new List<string>() { TALBEREN.Application.ToolEntity.EnumPriceMechanism.PriceMechanismTJDZ }, DataType = 1 }).ToJson(),
                        Unit = "件"
                    });

                    // This shortcut searches two carat weights at once, 0.5 and 0.6, while the
                    // others search one.
                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "50分特价",
                        Sort = 3,
                        SearchParam = (new { CaratWeight = new List<decimal> { 0.5m, 0.6m }, PriceMechanism = new List<string>() { TALBEREN.Application.ToolEntity.EnumPriceMechanism.PriceMechanismTJDZ }, DataType = 1 }).ToJson(),
                        Unit = "件"
                    });

                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "1克拉特价",
                        Sort = 4,
                        SearchParam = (new { CaratWeight = new List<decimal> { 1 }, PriceMechanism = new List<string>() { TALBEREN.Application.ToolEntity.EnumPriceMechanism.PriceMechanismTJDZ }, DataType = 1 }).ToJson(),
                        Unit = "件"
                    });

                    resGeneralCategoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "2克拉特价",
                        Sort = 5,
                        SearchParam = (new { CaratWeight = new List<decimal> { 2 }, PriceMechanism = new List<string>() { TALBEREN.Application.ToolEntity.EnumPriceMechanism.PriceMechanismTJDZ }, DataType = 1 }).ToJson(),
                        Unit = "件"
                    });

                    // LineImgNum is five, matching the five fixed shortcuts.
                    pCGeneralCategoryData.CategoryName = "特价大钻分数-入口";
                    pCGeneralCategoryData.LineImgNum = 5;
                    pCGeneralCategoryData.CategoryData = resGeneralCategoryData;
                }
                else if (data.DataType == EnumProductDataType.ZsCategoryEntry)
                {
                    // Recommended categories for the diamond-inlay home key; each becomes one
                    // entry whose SearchParam uses the item's EnCode as CategoryId.
                    var rcList = dataCenter.IndexRecommendCategory(EnumHomeCategoryKey.ZsXqIndexKey);

                    var dtList = dataCenter.GetShopSearchSetting(new { CustomerId = client?.CustomerId }.ToJson()).Where(t => t.CategoryId == EnumHomeCategoryKey.GoldByKey).ToList();

                    // Same open check as SpecialJbEntry but for the ZSXQ mechanism; the
                    // recommendation list above is fetched even when the result is closed.
                    var zsSetting = dtList.Where(t => t.PriceMechanismId == EnumPriceMechanism.PriceMechanismZSXQ).FirstOrDefault()?.PriceAddMark;

                    if (zsSetting != EnumZJCategoryOpenMark.Open)
                    {
                        res.Msg = "暂未开放！";

                        res.Code = EnumCode.Success;

                        res.Costtime = CommonHelper.TimerEnd(sw);

                        return res;
                    }

                    // Sort starts at 1 and follows the order of the recommendation list.
                    var sta = 1;

                    foreach (var item in rcList)
                    {
                        resGeneralCategoryData.Add(new ResGeneralCategoryData()
                        {
                            CategoryName = item.Title,
                            Sort = sta,
                            SearchParam = (new { CategoryId = new List<string> { item.EnCode }, StyleId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, ConditionField = 1 }).ToJson(),
                        });

                        sta++;
                    }


                    pCGeneralCategoryData.CategoryName = "钻石镶嵌-首页推荐";
                    // Tiles per row equals the number of recommendations, so three recommendations
                    // give LineImgNum 3.
                    pCGeneralCategoryData.LineImgNum = rcList.Count;
                    pCGeneralCategoryData.CategoryData = resGeneralCategoryData;
                }

                // Every branch that does not return early ends here, so res.Data is this container
                // even when its CategoryData is empty.
                res.Data = pCGeneralCategoryData;

                // RecordCount is 1 because the response holds one container, not the number of
                // category entries.
                res.RecordCount = 1;

                // Only non-empty results are cached, matching the read check above, which ignores
                // empty cached values.
                if (pCGeneralCategoryData.CategoryData.IsNotEmptyList() && cacheMark)
                {
                    // The stored object includes Msg, Code and this call's Costtime; readers
                    // overwrite only Costtime.
                    redisCache.WriteCache(res, key, DateTime.Now.AddMinutes(ZJDataInfoV2.LongDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                //记录错误日志
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            //获取接口执行耗时
            res.Costtime = CommonHelper.TimerEnd(sw);
            // On an exception the response carries the error recorded by res.Error and the elapsed
            // time, and nothing is cached.
            return res;
        }

		#endregion IStoreDataV2
	}
}
