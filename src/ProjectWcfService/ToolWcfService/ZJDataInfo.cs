/*
 * Builds one group of category tiles for an index page, with the request's DataType choosing which
 * builder runs. Each entry carries a display name, an image, a sort order, a JSON search filter
 * for the follow-up product query, and in most builders a stock count. The method first screens
 * the caller by app id and status code. It then tries a Redis response keyed by customer, app id,
 * main-stone mark and DataType before querying DataCenter or the data service. Most builders drop
 * zero-count entries, and the result is written back to Redis only when it holds entries and
 * caching stayed on; exceptions become an error response that carries the request as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Newtonsoft.Json;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// Returns a ResEntity whose Data holds the group settings and entries. On rejection, bad
        /// input or a not-open outcome it returns early with only Msg and Code set. A supplied
        /// Client head replaces the class's client member, but only after the access checks have
        /// run.
        /// </summary>
        public ResEntity<ResIndexGeneralCategoryData> GetIndexGeneralCategoryModel(ReqInlayCategory data, RequestHead<ClientEntity> Client = null)
        {
            // The same response object is filled in place and returned from every exit, including
            // the catch path.
            ResEntity<ResIndexGeneralCategoryData> returnModel = new ResEntity<ResIndexGeneralCategoryData>();
        
            // The app id and status code come from the class's client member as it stands before
            // the Client parameter is applied. With appId 1, a client code of App版本Authorize is
            // rejected. With appId 2, any code other than Success is rejected. Any other app id
            // passes both checks.
            int appId = Common.StoreCommon.GetCurrAppId(client);
            if (client.Code == EnumCode.App版本Authorize && appId == 1)
            {
                returnModel.Error(client);
                return returnModel;
            }
            if (client.Code != EnumCode.Success && appId == 2 )
            {
                returnModel.Error(client);
                return returnModel;
            }

            // From here on, the user lookup, the AppId values in the queries and the role check
            // all read the replaced client.
            if (Client != null)
            {
                client = Client;
            }

            try
            {
                // The user supplies CustomerEnCode for the cache key and CustomerId for the stock
                // and settings queries below.
                var user = TjCommon.GetUser(client);
                // The cache key begins per customer and app id, for example
                // "ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_C01_2"; the main-stone
                // mark and DataType are appended after validation.
                string redisKey = $"ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_{user?.CustomerEnCode}_{appId}";
                // Gates both the cache read and the final cache write. Only the DataType 12 branch
                // turns it off, when it has no list to show.
                bool isSaveRedis = true;
                
                // A missing request or DataType stops the call with a parameter error, before any
                // cache or data access.
                if (data.IsEmpty() || data.DataType.IsEmpty())
                {
                    returnModel.Msg = "请求对象不能为空！";
                    returnModel.Code = EnumCode.请求参数错误;
                    return returnModel;
                }

                // A request without MainStoneMark is treated as 1. It therefore shares its cache
                // entry with a request that sends 1 explicitly.
                if (data.MainStoneMark.IsEmpty())
                {
                    data.MainStoneMark = 1;
                }

                // Completes the key. Example: CustomerEnCode "C01", appId 2, MainStoneMark 1 and
                // DataType 31 give "..._C01_2_1_31".
                redisKey += $"_{data.MainStoneMark}_{data.DataType}";

                if (isSaveRedis)
                {
                    // A cached response is used only if it has at least one category entry; a
                    // missing or empty value falls through to a fresh build. The cached object is
                    // returned as stored, so its counts and image query strings are those from
                    // when it was written.
                    var redisCacheModel = redisCache.GetCache<ResEntity<ResIndexGeneralCategoryData>>(redisKey);
                    if (redisCacheModel != null && redisCacheModel.Data?.CategoryData?.Count > 0)
                    {
                        return redisCacheModel;
                    }
                }

                // model holds group-level settings and data2 the entries. A DataType matched by no
                // branch leaves both empty and skips the cache write.
                ResIndexGeneralCategoryData model = new ResIndexGeneralCategoryData();
                List<ResGeneralCategoryData> data2 = new List<ResGeneralCategoryData>();
                // One DataCenter instance serves every query in the chosen branch.
                DataCenter dataCenter = new DataCenter();
                // 款式品类 classification_wz_info
                if (data.DataType == 11)
                {
                    // Folder name in the image path for the five fixed entries of this branch.
                    string version = "v20231030";
                    // Counts per category for this customer and main-stone mark. Each fixed entry
                    // below sums Nums over rows with its CategoryId, so several rows for one id
                    // add up and an id with no rows yields 0.
                    var categorys =dataCenter.GetProductCategoryList(new StoreBaseEntity()
                    {
                        MainStoneMark = data.MainStoneMark,
                        CustomerId = user.CustomerId
                    });
                    //戒指
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "00becac6-1526-4e55-86aa-056cc26cec6d",
                        CategoryName = "戒指",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{version}/00becac6-1526-4e55-86aa-056cc26cec6d.png?v={Str.GenUniqueText()}",
                        Sort = 1,
                        SearchParam = new
                        {
                            CategoryIds = new List<string> { "00becac6-1526-4e55-86aa-056cc26cec6d" },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.CategoryId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue =categorys.Where(x => x.CategoryId == "00becac6-1526-4e55-86aa-056cc26cec6d").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    //套链
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "947146c3-f7ee-45ab-aa5b-980c8e643a9f",
                        CategoryName = "套链",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{version}/947146c3-f7ee-45ab-aa5b-980c8e643a9f.png?v={Str.GenUniqueText()}",
                        Sort = 2,
                        SearchParam = new
                        {
                            CategoryIds = new List<string> { "947146c3-f7ee-45ab-aa5b-980c8e643a9f" },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.CategoryId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = categorys.Where(x => x.CategoryId == "947146c3-f7ee-45ab-aa5b-980c8e643a9f").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    //吊坠
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "86c97adf-7cbd-47b8-8c74-f476485ffc61",
                        CategoryName = "吊坠",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{version}/86c97adf-7cbd-47b8-8c74-f476485ffc61.png?v={Str.GenUniqueText()}",
                        Sort = 3,
                        SearchParam = new
                        {
                            CategoryIds = new List<string> { "86c97adf-7cbd-47b8-8c74-f476485ffc61" },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.CategoryId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = categorys.Where(x => x.CategoryId == "86c97adf-7cbd-47b8-8c74-f476485ffc61").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    //手链
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "29ddb2ae-afb7-446a-a519-9a4c3aefac20",
                        CategoryName = "手链",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{version}/29ddb2ae-afb7-446a-a519-9a4c3aefac20.png?v={Str.GenUniqueText()}",
                        Sort = 4,
                        SearchParam = new
                        {
                            CategoryIds = new List<string> { "29ddb2ae-afb7-446a-a519-9a4c3aefac20" },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.CategoryId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = categorys.Where(x => x.CategoryId == "29ddb2ae-afb7-446a-a519-9a4c3aefac20").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    //耳饰
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead",
                        CategoryName = "耳饰",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{version}/8ee38202-e31e-40d0-b0e3-5c59a1cd9ead.png?v={Str.GenUniqueText()}",
                        Sort = 5,
                        SearchParam = new
                        {
                            CategoryIds = new List<string> { "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead" },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.CategoryId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = categorys.Where(x => x.CategoryId == "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    // Five images per line for this group.
                    model.LineImgNum = 5;
                    model.ImgMark = 1;
                    // Drops entries with no stock. Example: counts 3, 0, 2, 0, 1 keep the first,
                    // third and fifth entries, and they keep their original Sort values 1, 3 and
                    // 5.
                    model.CategoryData = data2 != null ? data2.Where(t => t.CategoryValue > 0).ToList() : null;
                }
                // 款式品类2023-12-27
                else if (data.DataType == 12)
                {
                    // Second cache for this branch, keyed only by customer and app id. It holds
                    // the already filtered entry list and has no MainStoneMark or DataType part,
                    // since the counts behind it always use MainStoneMark 2.
                    string cacheKeyDzbh = $"ToolWcfService_StoreData_GetV2IndexCategoryList_{user?.CustomerEnCode}_{appId}";
                    data2 = redisCache.GetCache<List<ResGeneralCategoryData>>(cacheKeyDzbh);

                    // Rebuilds when the list cache is missing or holds an empty list.
                    if (!data2.IsNotEmptyList())
                    {
                        data2 = new List<ResGeneralCategoryData>();
                        // Only top-level categories (ParentId "0") are used, in SortCode order,
                        // and that order becomes the entry order.
                        var categroyList = dataCenter.GetV2CategoryModelList().Where(t => t.ParentId == "0")
                            .OrderBy(t => t.SortCode).ToList();

                        // The stock counts use main-stone mark 2 whatever the request sent.
                        var productCategorys = dataCenter.GetProductCategoryList(new StoreBaseEntity()
                        {
                            AppId = client.AppId,
                            MainStoneMark = 2,
                            CustomerId = user?.CustomerId
                        });

                        // Reassigned for each category in the loop.
                        ResGeneralCategoryData resModel = new ResGeneralCategoryData();

                        foreach (var item in categroyList)
                        {
                            // Skips null items and items without a CategoryId.
                            if (!item.IsEmpty() && !item.CategoryId.IsEmpty())
                            {
                                // Sort comes from SortCode through ToInt. The search filter holds
                                // only the category id and search type, with no price mechanism or
                                // DataType, unlike the fixed-entry branches.
                                resModel = new ResGeneralCategoryData()
                                {
                                    CategoryName = item.CategoryName,
                                    ImageUrl =item.ImageUrl,
                                    Sort = item.SortCode.ToInt(),
                                    CategoryId = item.CategoryId,
                                    SearchCategoryKey = EnumSearchKey.CategoryId,
                                    SearchParam = new
                                    {
                                        CategoryIds = new List<string>() { item.CategoryId},
                                        SearchType = new List<string>() { EnumSearchKey.CategoryId}
                                    }.ToJson(),
                                    CategoryValue = productCategorys.Where(t => t.CategoryId == item.CategoryId).Sum(t => t.Nums).ToInt(),
                                    Unit = "件"
                                };

                                // Keeps only categories with positive stock; a category whose rows
                                // sum to 0 is left out.
                                if (resModel.CategoryValue > 0)
                                {
                                    data2.Add(resModel);
                                }
                            }
                        }

                        // The list is cached for LongDataExpireTime minutes even when it is empty.
                        // An empty cached list fails the emptiness check on the next call and
                        // causes another rebuild.
                        redisCache.WriteCache(data2, cacheKeyDzbh, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }

                    // appId 1 and appId 2 differ only in template version and group name; both
                    // show four images per line.
                    if (data2.IsNotEmptyList() && appId == 1)
                    {
                        model.CategoryData = ConvertMethod.GetTempCategoryData(data2, "v20231227")
                            .ToList();
                        model.CategoryName = "ToB 款式品类";
                        model.LineImgNum = 4;
                        model.CategoryData = data2;
                        returnModel.Data = model;
                    }
                    else if (data2.IsNotEmptyList() && appId == 2)
                    {
                        model.CategoryData = ConvertMethod.GetTempCategoryData(data2, "v20240515")
                          .ToList();
                        model.CategoryName = "ToC 款式品类";
                        model.LineImgNum = 4;
                        model.CategoryData = data2;
                        returnModel.Data = model;
                    }
                    else
                    {
                        // Keeps this outcome out of the outer Redis entry. It covers an empty
                        // list, and a non-empty list for an app id other than 1 or 2.
                        isSaveRedis = false;
                        returnModel.Data = null;
                    }
                }
                // 款式分类
                else if (data.DataType == 21)
                {
                    // Image folder version for the two fixed entries of this branch.
                    string version = "v20231030";
                    // Counts here are grouped by CategoryItemId rather than CategoryId. The
                    // entries below match on CategoryItemId and search with the CategoryItemId
                    // key.
                    var categorys = dataCenter.GetProductCategoryItemList(new StoreBaseEntity()
                    {
                        MainStoneMark = data.MainStoneMark,
                        CustomerId = user.CustomerId
                    });
                    //清新排戒
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "清新排戒",
                        SubCategoryName = "千变万化的时尚",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{version}/016e6c21-ae84-4bd2-89b2-f1424e218d47.png?v={Str.GenUniqueText()}",
                        Sort = 1,
                        SearchParam = new
                        {
                            CategoryItemIds = new List<string> { "016e6c21-ae84-4bd2-89b2-f1424e218d47" },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.CategoryItemId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryItemId,
                        CategoryValue = categorys.Where(x => x.CategoryItemId == "016e6c21-ae84-4bd2-89b2-f1424e218d47").Sum(y => y.Nums),
                        Unit = "件"
                    });

                    //情侣对戒
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "情侣对戒",
                        SubCategoryName = "呵护爱情 守护完美",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/{version}/ff297916-d1fd-4df4-85ff-637ed29a637d.png?v={Str.GenUniqueText()}",
                        Sort = 2,
                        SearchParam = new
                        {
                            CategoryItemIds = new List<string> { "ff297916-d1fd-4df4-85ff-637ed29a637d" },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.CategoryItemId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryItemId,
                        CategoryValue = categorys.Where(x => x.CategoryItemId == "ff297916-d1fd-4df4-85ff-637ed29a637d").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    // Two images per line for this pair of entries.
                    model.LineImgNum = 2;
                    model.ImgMark = 1;
                    // Zero-stock entries are dropped, so this group can hold zero, one or two
                    // entries.
                    model.CategoryData = data2 != null ? data2.Where(t => t.CategoryValue > 0).ToList() : null;
                }
                // 黄金分类included_gold_name  12
                else if (data.DataType == 31)
                {
                    // Image folder version for the classification images; each file name is the
                    // classification id.
                    string version = "v20231028";

                    // The stock query uses main-stone mark 1 whatever the request sent.
                    var productSearch = new ProductSearch()
                    {
                        CustomerId = user?.CustomerId,
                        MainStoneMark =1
                    };
                    // One stock list feeds all four entries, each of which sums Nums over its own
                    // classification ids.
                    var productStocks = dataCenter.GetProductStockNums(productSearch, new StoreBaseEntity()
                    {
                        AppId = client.AppId,
                        CustomerId = user.CustomerId
                    });

                    //18K白
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K白",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/Classification/{version}/{(EnumClassification.AU750White)}.png?v={Str.GenUniqueText()}",
                        BackgroundColor = "#f0f3ff",
                        Sort = 1,
                        SearchParam = new
                        {
                            ClassificationIds = new List<string>() { EnumClassification.AU750White },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.ClassificationId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.ClassificationId,
                        CategoryValue = productStocks.Where(x => x.ClassificationId == EnumClassification.AU750White)
                            .Sum(y => y.Nums),
                        Unit = "件"
                    });

                    //18K黄
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K黄",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/Classification/{version}/{(EnumClassification.AU750Yellow)}.png?v={Str.GenUniqueText()}",
                        BackgroundColor = "#fff7e3",
                        Sort = 2,
                        SearchParam = new
                        {
                            ClassificationIds =
                                new List<string>() { EnumClassification.AU750Yellow, EnumClassification.AU750GoldenYellow },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.ClassificationId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.ClassificationId,
                        CategoryValue = productStocks
                            .Where(x => x.ClassificationId == EnumClassification.AU750Yellow
                                        || x.ClassificationId == EnumClassification.AU750GoldenYellow)
                            .Sum(y => y.Nums),
                        Unit = "件"
                    });
                    //18K红
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K红",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/Classification/{version}/{(EnumClassification.AU750Red)}.png?v={Str.GenUniqueText()}",
                        BackgroundColor = "#faede3",
                        Sort = 3,
                        SearchParam = new
                        {
                            ClassificationIds = new List<string>() { EnumClassification.AU750Red },
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.ClassificationId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.ClassificationId,
                        CategoryValue = productStocks.Where(x => x.ClassificationId == EnumClassification.AU750Red)
                            .Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // The four classification ids behind the fourth entry. The same list feeds
                    // both its search filter and its count, so changing it changes both together.
                    // The second entry also spans two classifications: 2 rows of yellow stock and
                    // 3 of golden yellow display as 5.
                    List<string> fsIds = new List<string>()
                    {
                        "47077632-fe72-46fe-9803-8efe79d04f5d", "54a34e74-c85c-4989-9530-0fcd833f88ea",
                        "6d1d6ced-1d76-45a3-9080-5b5ce333bf86", "73874631-12b2-4625-8363-7d69bc35f341"
                    };

                    // The image name comes from AU750Fense, while the search and count use the
                    // list above.
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K分色",
                        ImageUrl = $"{Config.GetValue("aliossUrl")}WisdomStore/categoryImage/Classification/{version}/{(EnumClassification.AU750Fense)}.png?v={Str.GenUniqueText()}",
                        BackgroundColor = "#faede3",
                        Sort = 4,
                        SearchParam = new
                        {
                            ClassificationIds = fsIds,
                            PriceMechanismIds = new List<string>() { EnumPriceMechanism.PriceMechanismZSXQ },
                            SearchType = new List<string>() { EnumSearchKey.ClassificationId },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.ClassificationId,
                        CategoryValue = productStocks.Where(x => fsIds.Contains(x.ClassificationId))
                            .Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // Group name and four images per line; zero-count entries are removed the same
                    // way as in the other fixed branches.
                    model.CategoryName = "金成色";
                    model.LineImgNum = 4;
                    model.ImgMark = 1;
                    model.CategoryData = data2 != null ? data2.Where(t => t.CategoryValue > 0).ToList() : null;
                }
                // 黄金特色品类
                else if (data.DataType == 42 || data.DataType == 43)
                {
                    // Stock rows here are fetched with main-stone mark 2 and carry price
                    // mechanism, gold type and classification ids.
                    var productSearch = new ProductSearch()
                    {
                        CustomerId = user?.CustomerId,
                        MainStoneMark = 2
                    };
                    // Shared by the stock query and the tag stock count in the JPHJ case.
                    var storeBaseEntity = new StoreBaseEntity()
                    {
                        AppId = client.AppId,
                        CustomerId = user.CustomerId
                    };
                    // Every count in the loop below is a sum over this one list, except the JPHJ
                    // entry.
                    var productStocks = dataCenter.GetProductStockNums(productSearch, storeBaseEntity);
                    //黄金价格类型关系表是一个所有选项的集合
                    var priceRelations = GoldNameHeper.GetPriceRelationList()
                        .Where(t => (t.PriceMechanismId.IsNotEmpty() || (t.ClassificationId == EnumClassification.AUZZ.ToUpper())) && t.EnabledMark == 1)
                        .OrderBy(t => t.CreateDate);
                    // The price relation list, built just above, keeps enabled rows that have a
                    // PriceMechanismId or the uppercase AUZZ classification, ordered by
                    // CreateDate. Each relation yields at most one entry.
                    ResGeneralCategoryData categoryData = new ResGeneralCategoryData();
                    // Advances only when an entry is kept, so Sort values stay consecutive.
                    // Relations A with 4 items, B with 0 and C with 2 give A sort 1 and C sort 2.
                    int categoryDataNum = 1;

                    //v4.7-4.8需求判断
                    var isExistRoleItem = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole()
                        { ChannelId = "Four9ToThree9Mark" }, null).Data.ToBool();

                    // The role mark read above through ZJCommonInfo for channel
                    // "Four9ToThree9Mark" decides how 999 and 9999 gold types are counted for the
                    // gold-type relations below.
                    foreach (var item in priceRelations)
                    {
                        categoryData = new ResGeneralCategoryData()
                        {
                            PriceMechanismId = item.PriceMechanismId,
                            CategoryName = item.ParameterB,
                            Sort = categoryDataNum,
                            Unit = "件"
                        };
                        //按价格机制判断
                        if (!EnumPriceMechanism.PriceMechanismJTJJ.Equals(item.PriceMechanismId?.ToUpper())
                            && !EnumPriceMechanism.PriceMechanism5D.Equals(item.PriceMechanismId?.ToUpper()))
                        {
                            // Relations with an uppercased mechanism of JTJJ or 5D are skipped by
                            // the enclosing check; 5D stock is counted under 3D instead. JPHJ
                            // takes its count from tag stock rather than product stock and
                            // searches by the fixed id with the TagItemId key.
                            if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismJPHJ)
                            {
                                categoryData.CategoryId = "fca8e846-ca65-4d90-86e8-14eea23b3a5a";
                                categoryData.SearchParam = new
                                {
                                    PriceMechanismIds = new List<string> { categoryData.CategoryId },
                                    DataType = 0
                                }.ToJson();
                                categoryData.CategoryValue = dataCenter.GetProductTagsStockNums(storeBaseEntity);
                                categoryData.SearchCategoryKey = EnumSearchKey.TagItemId;
                            }
                            else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismCPSC)
                            {
                                // A fixed id with a "-2" suffix serves as the gold type id here.
                                // The count uses the CPSC price mechanism rather than the gold
                                // type.
                                categoryData.CategoryId = "3468aee7-05a6-4891-9981-3b368860edc7-2";
                                categoryData.SearchParam = new
                                {
                                    GoldTypeIds = new List<string> { categoryData.CategoryId },
                                    SearchType = new List<string> { EnumSearchKey.GoldTypeItemId },
                                    DataType = 0
                                }.ToJson();
                                categoryData.CategoryValue = productStocks.Where(t =>
                                    t.PriceMechanismId == EnumPriceMechanism.PriceMechanismCPSC).Sum(y => y.Nums);
                                categoryData.SearchCategoryKey = EnumSearchKey.GoldTypeItemId;
                            }
                            else if (item.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                            {
                                // Counts every row with the 18K gold type, whatever its price
                                // mechanism.
                                categoryData.CategoryId = EnumGoldType.GoldTypeId18K;
                                categoryData.SearchParam = new
                                {
                                    GoldTypeIds = new List<string> { EnumGoldType.GoldTypeId18K },
                                    SearchType = new List<string> { EnumSearchKey.GoldTypeItemId },
                                    DataType = 0
                                }.ToJson();
                                categoryData.CategoryValue =
                                    productStocks.Where(t => t.GoldTypeId == EnumGoldType.GoldTypeId18K)
                                        .Sum(y => y.Nums);
                                categoryData.SearchCategoryKey = EnumSearchKey.GoldTypeItemId;
                            }
                            else if (!item.GoldTypeId.IsEmpty())
                            {
                                // The relation's gold type is lowercased. The first count needs
                                // both the relation's mechanism and that gold type to match. A
                                // relation that reaches this branch never reaches the
                                // classification branch, even if it also has a ClassificationId.
                                categoryData.CategoryId = item.GoldTypeId.ToLower();
                                categoryData.CategoryValue = productStocks
                                    .Where(t => t.PriceMechanismId == item.PriceMechanismId && t.GoldTypeId == categoryData.CategoryId).Sum(y => y.Nums);
                                categoryData.SearchParam = new
                                {
                                    GoldTypeIds = new List<string> { categoryData.CategoryId },
                                    SearchType = new List<string>() { EnumSearchKey.GoldTypeItemId },
                                    DataType = 0
                                }.ToJson();
                                categoryData.SearchCategoryKey = EnumSearchKey.GoldTypeItemId;
                                // The 99999 gold type keeps the mechanism-plus-gold-type count;
                                // every other gold type is recounted by the role rule below.
                                if (categoryData.CategoryId != EnumGoldType.GoldTypeId99999)
                                {
                                    //v4.7-4.8需求判断
                                    if (!isExistRoleItem || (appId != 2 && data.DataType != 43))
                                    {
                                        // Reached when the role mark is off, or when the app id is
                                        // not 2 and DataType is not 43. For example, mark on with
                                        // appId 1 and DataType 42 lands here, while mark on with
                                        // appId 2 or with DataType 43 takes the other branch. Here
                                        // 999 counts AU999 rows of gold type 999, and any other
                                        // gold type is recounted from 9999 rows under
                                        // AUPriceMechanism.
                                        if (!categoryData.CategoryId.IsEmpty() && categoryData.CategoryId == EnumGoldType.GoldTypeId999)
                                        {
                                            categoryData.CategoryValue = productStocks
                                                .Where(t => t.ClassificationId == EnumClassification.AU999 && t.GoldTypeId == EnumGoldType.GoldTypeId999).Sum(y => y.Nums);
                                        }
                                        else
                                        {
                                            categoryData.CategoryValue = productStocks
                                                .Where(t => t.GoldTypeId == EnumGoldType.GoldTypeId9999 && t.PriceMechanismId == EnumPriceMechanism.AUPriceMechanism).Sum(y => y.Nums);
                                        }
                                    }
                                    else
                                    {
                                        // Only the 999 entry survives in this branch. continue
                                        // skips both the add and the Sort increment.
                                        if (categoryData.CategoryId.IsEmpty() || categoryData.CategoryId != EnumGoldType.GoldTypeId999)
                                        {
                                            continue;
                                        }
                                        // The 999 entry counts both 999/AU999 rows and
                                        // 9999/AUPriceMechanism rows. For example, 4 and 6 such
                                        // rows show as 10.
                                        categoryData.CategoryValue = productStocks
                                                .Where(t => (t.ClassificationId == EnumClassification.AU999 && t.GoldTypeId == EnumGoldType.GoldTypeId999)
                                                || (t.GoldTypeId == EnumGoldType.GoldTypeId9999 && t.PriceMechanismId == EnumPriceMechanism.AUPriceMechanism)).Sum(y => y.Nums);
                                    }
                                }
                            }
                            else if (!item.ClassificationId.IsEmpty())
                            {
                                // Classification entries search with the classification key. Their
                                // count depends on whether the relation also names a price
                                // mechanism.
                                categoryData.CategoryId = item.ClassificationId;
                                categoryData.SearchCategoryKey = EnumSearchKey.ClassificationId;

                                if (!item.PriceMechanismId.IsEmpty())
                                {
                                    // With a price mechanism, the count covers every row of that
                                    // mechanism, whatever its classification.
                                    categoryData.CategoryValue = productStocks
                                        .Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                                }
                                else
                                {
                                    // Without a mechanism, stock rows are matched against the
                                    // lowercased classification id, while the relation's own id is
                                    // compared in upper case.
                                    categoryData.CategoryValue = productStocks
                                        .Where(t => t.ClassificationId == item.ClassificationId.ToLower()).Sum(y => y.Nums);

                                    if (item.ClassificationId == EnumClassification.AUZZ.ToUpper())
                                    {
                                        // AUZZ counts only rows with main-stone mark 0. This
                                        // replaces the count just computed.
                                        categoryData.CategoryValue = productStocks.Where(t => t.ClassificationId == item.ClassificationId.ToLower() && t.MainStoneMark == 0).Sum(y => y.Nums);
                                    }
                                }

                                // The filter uses the lowercased classification id, so it matches
                                // the form used in the stock rows.
                                categoryData.SearchParam = new
                                {
                                    ClassificationIds = new List<string>() { categoryData.CategoryId.ToLower() },
                                    DataType = 0
                                }.ToJson();
                            }
                            else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanism5G)
                            {
                                // 5G, GF, PT950 and JXY each map to a fixed classification for the
                                // search filter. Their counts still sum over the relation's price
                                // mechanism.
                                categoryData.CategoryId = EnumClassification.AU5G;
                                categoryData.CategoryValue = productStocks
                                    .Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                                categoryData.SearchParam = new
                                {
                                    ClassificationIds = new List<string> { categoryData.CategoryId },
                                    DataType = 0
                                }.ToJson();
                            }
                            else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismGF)
                            {
                                categoryData.CategoryId = EnumClassification.AUGF;
                                categoryData.CategoryValue = productStocks
                                    .Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                                categoryData.SearchParam = new
                                {
                                    ClassificationIds = new List<string> { categoryData.CategoryId },
                                    DataType = 0
                                }.ToJson();
                            }
                            else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanism3D)
                            {
                                // Only appId 1 renames this entry to show that it covers both 3D
                                // and 5D; other apps keep the relation's name.
                                if (appId == 1)
                                {
                                    categoryData.CategoryName = "3D&5D";
                                }
                                categoryData.CategoryId = EnumClassification.AU3D;
                                // Includes 5D rows, since 5D relations produce no entry of their
                                // own.
                                categoryData.CategoryValue = productStocks
                                    .Where(t => t.PriceMechanismId == EnumPriceMechanism.PriceMechanism3D || t.PriceMechanismId == EnumPriceMechanism.PriceMechanism5D).Sum(y => y.Nums);
                                categoryData.SearchParam = new
                                {
                                    ClassificationIds = new List<string> { categoryData.CategoryId },
                                    DataType = 0
                                }.ToJson();
                            }
                            else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950)
                            {
                                categoryData.CategoryId = EnumClassification.PT950;
                                categoryData.CategoryValue = productStocks
                                    .Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                                categoryData.SearchParam = new
                                {
                                    ClassificationIds = new List<string> { categoryData.CategoryId },
                                    DataType = 0
                                }.ToJson();
                            }
                            else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismJXY)
                            {
                                categoryData.CategoryId = EnumClassification.AUJXY;
                                categoryData.CategoryValue = productStocks
                                    .Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                                categoryData.SearchParam = new
                                {
                                    ClassificationIds = new List<string> { categoryData.CategoryId },
                                    DataType = 0
                                }.ToJson();
                            }
                            else
                            {
                                // Any other mechanism becomes an entry keyed and searched by its
                                // PriceMechanismId.
                                categoryData.CategoryValue = productStocks
                                    .Where(t => t.PriceMechanismId == item.PriceMechanismId)
                                    .Sum(y => y.Nums);
                                categoryData.SearchCategoryKey = EnumSearchKey.PriceMechanismIds;
                                categoryData.CategoryId = item.PriceMechanismId;
                                categoryData.SearchParam = new
                                {
                                    PriceMechanismIds = new List<string> { categoryData.CategoryId },
                                    DataType = 0
                                }.ToJson();

                                // ZSXQ and TJDZ become jump entries: JumpType 1 with DataType 2 or
                                // 3, and a filter whose DataType is 1 instead of 0.
                                if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismZSXQ)
                                {
                                    categoryData.JumpType = 1;
                                    categoryData.DataType = 2;
                                    categoryData.SearchParam = new
                                    {
                                        PriceMechanismIds = new List<string> { item.PriceMechanismId },
                                        DataType = 1
                                    }.ToJson();
                                }
                                else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismTJDZ)
                                {
                                    categoryData.JumpType = 1;
                                    categoryData.DataType = 3;
                                    categoryData.SearchParam = new
                                    {
                                        PriceMechanismIds = new List<string> { item.PriceMechanismId },
                                        DataType = 1
                                    }.ToJson();
                                }
                            }

                            //去除不正确的分类大小写
                            if (!categoryData.CategoryId.IsEmpty() && categoryData.CategoryId != item.PriceMechanismId)
                            {
                                // Lowercases every id except one equal to the relation's
                                // PriceMechanismId, so fallback entries keep the mechanism's
                                // original case. For example, an AUZZ classification id becomes
                                // "auzz".
                                categoryData.CategoryId = categoryData.CategoryId.ToLower();
                            }

                            // Only entries with stock are kept, and only they advance the Sort
                            // counter.
                            if (categoryData.CategoryValue > 0)
                            {
                                data2.Add(categoryData);
                                categoryDataNum++;
                            }
                        }
                    }

                    // For app ids other than 2, template v20231227 is applied. DataType 43 then
                    // also keeps only entries matching the customer's shop search settings of
                    // category 3.
                    if (appId != 2)
                    {
                        data2 = ConvertMethod.GetTempCategoryData(data2, "v20231227", "Classification");
                        model.CategoryName = "ToB 金特色品类";
                        model.LineImgNum = 4;

                        if (data.DataType == 43)
                        {
                            //开放金特色入口  钻石镶嵌、待镶嵌
                            //v4.7-4.8需求判断
                            var priceMechanismIds = new List<string>();
                            priceMechanismIds.Add(EnumPriceMechanism.PriceMechanismZSXQ);
                            priceMechanismIds.Add(EnumPriceMechanism.PriceMechanismTJDZ);

                            // The settings are requested with the customer id as JSON and narrowed
                            // to category 3 before matching.
                            var dataList = dataService.GetShopSearchSetting(new { Id = user?.CustomerId }.ToJson())
                                .Where(t => t.CategoryId == 3).ToList();
                            data2 = OwnDataConvert.GetMatchingCategoryData(data2, dataList);
                            model.CategoryName = "ToB 开放金特色";
                        }

                        model.CategoryData = data2;
                    }
                    else
                    {
                        // App id 2 uses template v20230522 and always matches against the
                        // customer's category 3 shop settings.
                        data2 = ConvertMethod.GetTempCategoryData(data2, "v20230522", "Classification");

                        var dataList = dataService.GetShopSearchSetting(new
                        {
                            Id = user?.CustomerId
                        }.ToJson()).Where(t => t.CategoryId == 3).ToList();
                        data2 = OwnDataConvert.GetMatchingCategoryData(data2,dataList);

                        model.CategoryName = "ToC 金特色品类";
                        model.LineImgNum = 4;
                        // Unlike the fixed branches, no zero-count filter runs here, because
                        // zero-count entries were never added in the loop.
                        model.CategoryData = data2;
                    }
                }
                // 特价大钻-入口分数
                else if (data.DataType == 53)
                {
                    // Reads PriceAddMark of the customer's TJDZ setting in category 3. When there
                    // is no such setting the value is null, which also counts as not open.
                    var value = dataService.GetShopSearchSetting(new
                    {
                        Id = user?.CustomerId
                    }.ToJson()).Where(t=>t.CategoryId == 3).Where(t => t.PriceMechanismId == EnumPriceMechanism.PriceMechanismTJDZ).FirstOrDefault()
                        ?.PriceAddMark;
                    // A closed entry point returns a non-error code with no data, so nothing is
                    // cached for it.
                    if (value != 1)
                    {
                        returnModel.Msg = "暂未开放！";
                        returnModel.Code = EnumCode.非报错;
                        return returnModel;
                    }

                    // These entries carry carat sizes as decimals in PriceMechanismIds, with TJDZ
                    // as the search type. They have no stock count, so all five are always
                    // returned. The 50 entry covers both 0.5 and 0.6.
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = $"20分特价", Sort = 1,
                        SearchParam = new
                        {
                            PriceMechanismIds = new List<decimal>() { 0.2m },
                            SearchType = new List<string>() { EnumPriceMechanism.PriceMechanismTJDZ },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = $"30分特价", Sort = 2,
                        SearchParam = new
                        {
                            PriceMechanismIds = new List<decimal>() { 0.3m },
                            SearchType = new List<string>() { EnumPriceMechanism.PriceMechanismTJDZ },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = $"50分特价", Sort = 3,
                        SearchParam = new
                        {
                            PriceMechanismIds = new List<decimal>() { 0.5m, 0.6m },
                            SearchType = new List<string>() { EnumPriceMechanism.PriceMechanismTJDZ },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = $"1克拉特价", Sort = 4,
                        SearchParam = new
                        {
                            PriceMechanismIds = new List<decimal>() { 1 },
                            SearchType = new List<string>() { EnumPriceMechanism.PriceMechanismTJDZ },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });
                    data2.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = $"2克拉特价", Sort = 5,
                        SearchParam = new
                        {
                            PriceMechanismIds = new List<decimal>() { 2 },
                            SearchType = new List<string>() { EnumPriceMechanism.PriceMechanismTJDZ },
                            DataType = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });

                    // Five images per line, one for each of the five size entries.
                    model.CategoryName = "特价大钻分数-入口";
                    model.LineImgNum = 5;
                    model.CategoryData = data2;
                }
                //钻石镶嵌EnumPriceMechanism.PriceMechanismZSXQ
                else if (data.DataType == 71)
                {
                    // The recommendation list for argument "4" is fetched before the open check.
                    // Each item's EnCode becomes a search value and its Title the entry name.
                    var categorys = dataCenter.IndexRecommendCategory("4");

                    // Opens only when the customer's ZSXQ price relation has PriceAddMark 1; a
                    // missing relation counts as closed.
                    if (dataCenter.GetPriceAddRelationList(user.CustomerId).FirstOrDefault(t => t.PriceMechanismId == EnumPriceMechanism.PriceMechanismZSXQ)?.PriceAddMark != 1)
                    {
                        returnModel.Msg = "暂未开放！";
                        returnModel.Code = EnumCode.非报错;
                        return returnModel;
                    }

                    // Sort runs 1, 2, 3 and so on in the order the recommendation list returns.
                    int sort = 1;
                    foreach (var item in categorys)
                    {
                        data2.Add(new ResGeneralCategoryData()
                        {
                            CategoryName = item.Title, Sort = sort,
                            SearchParam = new
                            {
                                PriceMechanismIds = new List<string> { item.EnCode},
                                SearchType = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ },
                                DataType = 1
                            }.ToJson(),
                            SearchCategoryKey = EnumSearchKey.PriceMechanismIds
                        });
                        sort += 1;
                    }
                    model.CategoryName = "钻石镶嵌-首页推荐";
                    // One line holds every recommended item, so three items give LineImgNum 3.
                    model.LineImgNum = categorys.Count;
                    model.CategoryData = data2;
                }

                // Every branch that reaches this point stores model as the data with a record
                // count of 1.
                returnModel.Data = model;
                returnModel.RecordCount = 1;
                // Writes to Redis only when there are entries and caching was not turned off, so
                // empty results are rebuilt on every call.
                if ((model.CategoryData.IsNotEmptyList()) && isSaveRedis)
                {
                    // The outer entry lives for DataExpireTime minutes, separate from the longer
                    // list cache used for DataType 12.
                    redisCache.WriteCache(returnModel, redisKey, DateTime.Now.AddMinutes(DataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // The error keeps the original message plus the request serialized as JSON, and
                // passes the current method's name.
                returnModel.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
            }
            // Reached after a normal build or a caught exception; early exits return from inside
            // the try.
            return returnModel;
        }
    }
}
