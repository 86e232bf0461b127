/*
 * Builds the category tiles for one home-page block of the store app and returns them in a
 * ResEntity, choosing the block by the request's DataType (11, 12, 21, 31, 42/43, 53 or 71). The
 * method first checks the current client's code against its app id, then tries a Redis entry whose
 * key joins the customer's EnCode, app id, MainStoneMark and DataType. On a miss, the chosen
 * branch builds the tiles. Most branches attach stock counts from dataService and each tile gets a
 * JSON SearchParam for the product search it opens. A non-empty result is written back to Redis
 * for LongDataExpireTime minutes. Errors thrown inside the try block come back as an error
 * response that carries the request JSON.
 */
using Dapper;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Learun.Application.Base;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Redis;
using Learun.DataBase.Repository;
using Learun.Loger;
using Learun.Util;
using Learun.Util.Operat;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using System.ServiceModel;
using System.ServiceModel.Web;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智交会数据中心
    /// </summary>
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// 获取常规款式品类列表接口
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResIndexGeneralCategoryData> GetIndexGeneralCategoryModelV2(ReqInlayCategory data, RequestHead<ClientEntity> Client = null)
        {
            // Every return path hands back this object; early exits set only Msg and Code, or pass
            // the client's error through res.Error.
            var res = new ResEntity<ResIndexGeneralCategoryData>();

            #region 公共校验
            // The app id and both checks below read the class-level client field, which is read
            // before the optional Client argument replaces it, so a passed-in Client is not itself
            // validated here.
            var currAppId = StoreCommon.GetCurrAppId(client);
            // For app 1 only code 1003 is turned away; any other non-zero code still goes on to
            // build the list.
            if ((int)client.Code == 1003 && currAppId == 1)
            {
                res.Error(client);
                return res;
            }
            // App 2 is stricter: any code other than EnumCode.zero ends the request with the
            // client's error.
            if (client.Code != EnumCode.zero && currAppId == 2)
            {
                res.Error(client);
                return res;
            }
            #endregion

            // From here on the passed-in request head, when given, drives the user lookup and
            // every AppId used in the queries below.
            if (Client != null)
            {
                client = Client;
            }

            // Early returns inside this block (validation, closed switches) skip the cache write
            // at the end; anything thrown is turned into an error response by the catch.
            try
            {
                #region 通用参数（复用/需修改）
                //缓存key
                var targetKey = "";
                //是否更新缓存
                var isNeedUpdate = true;
                //获取指定缓存数据
                var user = TjCommon.GetUser(client);
                // The key depends only on customer and app so far; MainStoneMark and DataType are
                // added after validation, so different blocks and stone marks never share an
                // entry.
                targetKey = string.Format("ToolWcfService_ZJDataInfoV2_GetIndexGeneralCategoryModelV2_:{0}_{1}", user?.CustomerEnCode, currAppId);

                // A missing request or DataType ends the call with EnumCode.code before any cache
                // or database access.
                if (data.IsEmpty() || data.DataType.IsEmpty())
                {
                    res.Msg = "请求对象不能为空！";
                    res.Code = EnumCode.code;
                    return res;
                }
                // An empty MainStoneMark is stored as 1. The default changes both the cache key
                // and the stock filter used by DataType 11 and 21.
                if (data.MainStoneMark.IsEmpty())
                {
                    data.MainStoneMark = 1;
                }
                // Example: customer EnCode "C01" on app 1 asking for DataType 31 with no stone
                // mark gives "..._:C01_1_1_31".
                targetKey += $"_{data.MainStoneMark}_{data.DataType}";
                #endregion

                #region 获取指定缓存数据

                // isNeedUpdate is still true at this point, so the cache is always consulted; only
                // the DataType 12 branch can later clear it to block the write.
                if (isNeedUpdate)
                {
                    var cacheData = redisCache.GetCache<ResEntity<ResIndexGeneralCategoryData>>(targetKey);
                    if (cacheData != null)
                    {
                        // A cached response whose category list is null or empty is ignored and
                        // the list is rebuilt, so an empty result never sticks in the cache.
                        if (cacheData.Data?.CategoryData?.Count > 0)
                        {
                            return cacheData;
                        }
                    }
                }
                #endregion

                // resData fields the chosen branch leaves unset stay at their defaults; a DataType
                // matched by no branch returns this object as it is.
                var resData = new ResIndexGeneralCategoryData();
                var categoryData = new List<ResGeneralCategoryData>();

                #region 项坠主页显示数据
                // Fixed five-tile block. The category ids are written into the code, and the stock
                // counts come from the database for the requested stone mark.
                if (data.DataType == 11)
                {
                    // Version folder name inserted into each image path, so changing it points all
                    // five tiles at a different image set in storage.
                    string ModuleName = "v20231030";
                    // One query returns per-category stock rows for this customer; each tile below
                    // sums the Nums of rows whose CategoryId matches its own id.
                    var categorys = dataService.GetProductCategoryList(new StoreBaseEntity
                    {
                        MainStoneMark = data.MainStoneMark,
                        CustomerId = user.CustomerId
                    });
                    // The image URL is the configured aliossUrl, the folder, the category id and
                    // ".png", plus a "?v=" query from Str.GenUniqueText, which gives a fresh URL
                    // on each build. SearchParam restricts the search to this one category under
                    // the ZSXQ price mechanism, page 1.
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "00becac6-1526-4e55-86aa-056cc26cec6d",
                        CategoryName = "戒指",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + ModuleName + "/00becac6-1526-4e55-86aa-056cc26cec6d.png?v=" + Str.GenUniqueText(),
                        Sort = 1,
                        SearchParam = new { CategoryIds = new string[] { "00becac6-1526-4e55-86aa-056cc26cec6d" }, PriceAddIds = new string[] { EnumPriceMechanism.PriceMechanismZSXQ }, searchKeys = new string[] { EnumSearchKey.CategoryId }, pageIndex = 1 }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = categorys.Where(x => x.CategoryId == "00becac6-1526-4e55-86aa-056cc26cec6d").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    // Sort values 1 to 5 follow the order of the Add calls, so reordering tiles
                    // means changing both together.
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "947146c3-f7ee-45ab-aa5b-980c8e643a9f",
                        CategoryName = "套链",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + ModuleName + "/947146c3-f7ee-45ab-aa5b-980c8e643a9f.png?v=" + Str.GenUniqueText(),
                        Sort = 2,
                        SearchParam = new { CategoryIds = new string[] { "947146c3-f7ee-45ab-aa5b-980c8e643a9f" }, PriceAddIds = new string[] { EnumPriceMechanism.PriceMechanismZSXQ }, searchKeys = new string[] { EnumSearchKey.CategoryId }, pageIndex = 1 }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = categorys.Where(x => x.CategoryId == "947146c3-f7ee-45ab-aa5b-980c8e643a9f").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "86c97adf-7cbd-47b8-8c74-f476485ffc61",
                        CategoryName = "吊坠",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + ModuleName + "/86c97adf-7cbd-47b8-8c74-f476485ffc61.png?v=" + Str.GenUniqueText(),
                        Sort = 3,
                        SearchParam = new { CategoryIds = new string[] { "86c97adf-7cbd-47b8-8c74-f476485ffc61" }, PriceAddIds = new string[] { EnumPriceMechanism.PriceMechanismZSXQ }, searchKeys = new string[] { EnumSearchKey.CategoryId }, pageIndex = 1 }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = categorys.Where(x => x.CategoryId == "86c97adf-7cbd-47b8-8c74-f476485ffc61").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "29ddb2ae-afb7-446a-a519-9a4c3aefac20",
                        CategoryName = "手链",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + ModuleName + "/29ddb2ae-afb7-446a-a519-9a4c3aefac20.png?v=" + Str.GenUniqueText(),
                        Sort = 4,
                        SearchParam = new { CategoryIds = new string[] { "29ddb2ae-afb7-446a-a519-9a4c3aefac20" }, PriceAddIds = new string[] { EnumPriceMechanism.PriceMechanismZSXQ }, searchKeys = new string[] { EnumSearchKey.CategoryId }, pageIndex = 1 }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = categorys.Where(x => x.CategoryId == "29ddb2ae-afb7-446a-a519-9a4c3aefac20").Sum(y => y.Nums),
                        Unit = "件"
                    });
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryId = "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead",
                        CategoryName = "耳饰",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + ModuleName + "/8ee38202-e31e-40d0-b0e3-5c59a1cd9ead.png?v=" + Str.GenUniqueText(),
                        Sort = 5,
                        SearchParam = new { CategoryIds = new string[] { "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead" }, PriceAddIds = new string[] { EnumPriceMechanism.PriceMechanismZSXQ }, searchKeys = new string[] { EnumSearchKey.CategoryId }, pageIndex = 1 }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = categorys.Where(x => x.CategoryId == "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead").Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // LineImgNum is the number of tiles per row sent to the client; five tiles at
                    // 5 per row fill one row when all have stock.
                    resData.LineImgNum = 5;
                    resData.ImgMark = 1;
                    // categoryData was created above and is never null here, so this always
                    // filters: tiles whose summed count is 0 or less are dropped.
                    resData.CategoryData = categoryData != null ? categoryData.Where(t => t.CategoryValue > 0).ToList() : null;
                }
                #endregion

                #region 款式品类
                else if (data.DataType == 12)
                {
                    // Second-level cache of just the tile list, keyed by customer and app only, so
                    // it is shared by every MainStoneMark for this block.
                    var categoryKey = string.Format("ToolWcfService_ZJDataInfoV2_GetIndexCategoryList_:{0}_{1}", user?.CustomerEnCode, currAppId);
                    categoryData = redisCache.GetCache<List<ResGeneralCategoryData>>(categoryKey);
                    // A null or empty cached list triggers a rebuild from the database.
                    if (!categoryData.IsNotEmptyList())
                    {
                        categoryData = new List<ResGeneralCategoryData>();
                        // Only top-level categories (ParentId "0") are used, in SortCode order,
                        // which becomes each tile's Sort.
                        var items = dataService.GetV2CategoryModelList().Where(t => t.ParentId == "0").OrderBy(t => t.SortCode).ToList();
                        // Counts here use MainStoneMark 0 and the client AppId rather than the
                        // request's stone mark.
                        var categorys = dataService.GetProductCategoryList(new StoreBaseEntity
                        {
                            AppId = client.AppId,
                            MainStoneMark = 0,
                            CustomerId = user?.CustomerId
                        });
                        // Reassigned each loop pass, so every added tile is a separate object.
                        var category = new ResGeneralCategoryData();
                        foreach (var item in items)
                        {
                            // Null items or items without a CategoryId are skipped, since the id
                            // is the key for both counting and searching.
                            if (!item.IsEmpty() && !item.CategoryId.IsEmpty())
                            {
                                // Unlike the fixed blocks, this SearchParam has no PriceAddIds and
                                // uses pageIndex 0.
                                category = new ResGeneralCategoryData
                                {
                                    CategoryName = item.CategoryName,
                                    ImageUrl = item.ImageUrl,
                                    Sort = item.SortCode.ToInt(),
                                    CategoryId = item.CategoryId,
                                    SearchCategoryKey = EnumSearchKey.CategoryId,
                                    SearchParam = new
                                    {
                                        CategoryIds = new List<string> { item.CategoryId },
                                        searchKeys = new List<string> { EnumSearchKey.CategoryId },
                                        pageIndex = 0
                                    }.ToJson(),
                                    CategoryValue = categorys.Where(t => t.CategoryId == item.CategoryId).Sum(t => t.Nums).ToInt(),
                                    Unit = "件"
                                };
                                // Only categories with positive stock become tiles; e.g. top-level
                                // categories with counts 12, 0 and 3 yield two tiles.
                                if (category.CategoryValue > 0)
                                {
                                    categoryData.Add(category);
                                }
                            }
                        }
                        // The list is cached even when empty; the emptiness check above means such
                        // an entry just causes another rebuild on the next call.
                        redisCache.WriteCache(categoryData, categoryKey, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }

                    // App 1 (ToB) branch: the tiles are returned as built, four per row.
                    if (categoryData.IsNotEmptyList() && currAppId == 1)
                    {
                        resData.CategoryData = ConvertMethod.GetTempCategoryData(categoryData, "v20231227", "").ToList();
                        resData.CategoryName = "ToB 款式品类";
                        resData.LineImgNum = 4;
                        resData.CategoryData = categoryData;
                    }
                    else if (categoryData.IsNotEmptyList() && currAppId == 2)
                    {
                        // App 2 (ToC) branch: tile images are swapped for ones taken from the
                        // app's navigation skin configuration.
                        resData.CategoryData = categoryData;
                        // Reads the app's skin style settings and picks the item whose ParamKey is
                        // "NavigationStyle"; its ParamValue is the config id for the image set.
                        var skinStyles = new ZJCommonInfo(client).GetAPPSkinStyleModels(client);
                        var navigationStyle = skinStyles?.Data.APPSkinStyleItem.FirstOrDefault(n => n.ParamKey == "NavigationStyle");
                        // With no navigation style found, a fixed config id written into the code
                        // is used instead.
                        var configDetails = new StoreCommonConfigDetailBLL().GetList(new
                        {
                            ConfigId = navigationStyle?.ParamValue ?? "eba672fa-a922-49ff-874a-46825dd0b35a"
                        }.ToJson());
                        // Each tile's ImageUrl becomes the ParameterValue of the detail whose
                        // ParameterCode equals the CategoryId, or null when none matches. These
                        // are the same objects held in categoryData.
                        foreach (var item in resData.CategoryData)
                        {
                            var detail = configDetails != null ? configDetails.FirstOrDefault(n => n.ParameterCode == item.CategoryId) : null;
                            item.ImageUrl = detail?.ParameterValue;
                        }
                        resData.CategoryName = "ToC 款式品类";
                        resData.LineImgNum = 4;
                        resData.CategoryData = categoryData;
                    }
                    else
                    {
                        // With no tiles for either app, CategoryData stays unset and clearing this
                        // flag also keeps the outer response out of the cache.
                        isNeedUpdate = false;
                    }
                }
                #endregion

                #region 清新排款 情侣对戒
                else if (data.DataType == 21)
                {
                    // Same image version folder as DataType 11.
                    string ModuleName = "v20231030";
                    // Two category-item ids: each one names its tile image file, filters the stock
                    // rows and goes into the tile's search.
                    var ids = new List<string>() {
                        //清新排款
                        "016e6c21-ae84-4bd2-89b2-f1424e218d47" ,
                        //情侣对戒
                        "ff297916-d1fd-4df4-85ff-637ed29a637d"
                    };
                    // Counts come per CategoryItemId rather than per CategoryId, filtered by the
                    // request's stone mark.
                    var categorys = dataService.GetProductCategoryItemList(new StoreBaseEntity
                    {
                        MainStoneMark = data.MainStoneMark,
                        CustomerId = user.CustomerId
                    });
                    // Tiles in this block carry a SubCategoryName line, and their search uses
                    // CategoryItemIds with the CategoryItemId key.
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "清新排戒",
                        SubCategoryName = "千变万化的时尚",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + ModuleName + "/" + ids[0] + ".png?v=" + Str.GenUniqueText(),
                        Sort = 1,
                        SearchParam = new { CategoryItemIds = new string[] { ids[0] }, PriceAddIds = new string[] { EnumPriceMechanism.PriceMechanismZSXQ }, searchKeys = new string[] { EnumSearchKey.CategoryItemId }, pageIndex = 1 }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryItemId,
                        CategoryValue = categorys.Where(x => x.CategoryItemId == ids[0]).Sum(y => y.Nums),
                        Unit = "件"
                    });

                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "情侣对戒",
                        SubCategoryName = "呵护爱情 守护完美",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + ModuleName + "/" + ids[1] + ".png?v=" + Str.GenUniqueText(),
                        Sort = 2,
                        SearchParam = new { CategoryItemIds = new string[] { ids[1] }, PriceAddIds = new string[] { EnumPriceMechanism.PriceMechanismZSXQ }, searchKeys = new string[] { EnumSearchKey.CategoryItemId }, pageIndex = 1 }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.CategoryItemId,
                        CategoryValue = categorys.Where(x => x.CategoryItemId == ids[1]).Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // Two tiles per row; tiles whose count is 0 or less are removed by the filter
                    // below.
                    resData.LineImgNum = 2;
                    resData.ImgMark = 1;
                    resData.CategoryData = categoryData != null ? categoryData.Where(t => t.CategoryValue > 0).ToList() : null;
                }
                #endregion

                #region 18K分色
                else if (data.DataType == 31)
                {
                    //商品种类(金成色)
                    string ModuleName = "v20231028";
                    // Gold-colour block: the stock query is fixed to MainStoneMark 1 whatever the
                    // request sent, although the request's value still shapes the cache key.
                    var search = new ProductSearch()
                    {
                        CustomerId = user?.CustomerId,
                        MainStoneMark = 1
                    };

                    // Customer and app scope passed alongside the product filter.
                    var config = new StoreBaseEntity
                    {
                        AppId = client.AppId,
                        CustomerId = user.CustomerId
                    };
                    // Returns stock rows tagged with ClassificationId; each tile below sums Nums
                    // over the classifications it covers.
                    var goldCategoryData = dataService.GetProductStockNums(search, config);

                    // Single-classification tile: the image, search and count all use the same
                    // classification.
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K白",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/Classification/" + ModuleName + "/" + EnumClassification.AU750White + ".png?v=" + Str.GenUniqueText(),
                        BackgroundColor = "#f0f3ff",
                        Sort = 1,
                        SearchParam = new
                        {
                            ClassificationIds = new string[]
                            {
                                EnumClassification.AU750White
                            },
                            PriceAddIds = new string[]
                            {
                                EnumPriceMechanism.PriceMechanismZSXQ
                            },
                            searchKeys = new string[]
                            {
                                EnumSearchKey.ClassificationId
                            },
                            pageIndex = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.ClassificationId,
                        CategoryValue = goldCategoryData.Where(x => x.ClassificationId == EnumClassification.AU750White).Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // The yellow tile covers two classifications in both its search and its count;
                    // e.g. 4 pieces of one and 6 of the other show as 10.
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K黄",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/Classification/" + ModuleName + "/" + EnumClassification.AU750Yellow + ".png?v=" + Str.GenUniqueText(),
                        BackgroundColor = "#fff7e3",
                        Sort = 2,
                        SearchParam = new
                        {
                            ClassificationIds = new string[]
                            {
                                EnumClassification.AU750Yellow,
                                EnumClassification.AU750GoldenYellow
                            },
                            PriceAddIds = new string[]
                            {
                                EnumPriceMechanism.PriceMechanismZSXQ
                            },
                            searchKeys = new string[]
                            {
                                 EnumSearchKey.ClassificationId
                            },
                            pageIndex = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.ClassificationId,
                        CategoryValue = goldCategoryData.Where(x => x.ClassificationId == EnumClassification.AU750Yellow || x.ClassificationId == EnumClassification.AU750GoldenYellow).Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // Same pattern as the white tile, for the red classification.
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K红",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/Classification/" + ModuleName + "/" + EnumClassification.AU750Red + ".png?v=" + Str.GenUniqueText(),
                        BackgroundColor = "#faede3",
                        Sort = 3,
                        SearchParam = new
                        {
                            ClassificationIds = new string[]
                            {
                                EnumClassification.AU750Red
                            },
                            PriceAddIds = new string[]
                            {
                                EnumPriceMechanism.PriceMechanismZSXQ
                            },
                            searchKeys = new string[]
                            {
                                 EnumSearchKey.ClassificationId
                            },
                            pageIndex = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.ClassificationId,
                        CategoryValue = goldCategoryData.Where(x => x.ClassificationId == EnumClassification.AU750Red).Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // Four classification ids written into the code; they drive this last tile's
                    // search and count.
                    var ids = new List<string>()
                        {
                            "47077632-fe72-46fe-9803-8efe79d04f5d",
                            "54a34e74-c85c-4989-9530-0fcd833f88ea",
                            "6d1d6ced-1d76-45a3-9080-5b5ce333bf86",
                            "73874631-12b2-4625-8363-7d69bc35f341"
                        };
                    // The image file is named by EnumClassification.AU750Fense, while the search
                    // and the count use the four ids above.
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "18K分色",
                        ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/Classification/" + ModuleName + "/" + EnumClassification.AU750Fense + ".png?v=" + Str.GenUniqueText(),
                        BackgroundColor = "#faede3",
                        Sort = 4,
                        SearchParam = new
                        {
                            ClassificationIds = ids,
                            PriceAddIds = new string[]
                            {
                                EnumPriceMechanism.PriceMechanismZSXQ
                            },
                            searchKeys = new string[]
                            {
                                 EnumSearchKey.ClassificationId
                            },
                            pageIndex = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.ClassificationId,
                        CategoryValue = goldCategoryData.Where(x => ids.Contains(x.ClassificationId)).Sum(y => y.Nums),
                        Unit = "件"
                    });
                    // Up to four tiles, one row of 4; the filter drops any colour with no stock.
                    resData.CategoryName = "金成色";
                    resData.LineImgNum = 4;
                    resData.ImgMark = 1;
                    resData.CategoryData = categoryData != null ? categoryData.Where(t => t.CategoryValue > 0).ToList() : null;
                }
                #endregion

                #region 金特色品类
                else if (data.DataType == 42 || data.DataType == 43)
                {
                    // Stock for this block is queried with MainStoneMark fixed to 2.
                    var search = new ProductSearch()
                    {
                        CustomerId = user?.CustomerId,
                        MainStoneMark = 2
                    };
                    var config = new StoreBaseEntity
                    {
                        AppId = client.AppId,
                        CustomerId = user.CustomerId
                    };
                    // Rows are matched to tiles by PriceAddId; the tile list itself is driven by
                    // the price-add list from PriceMechanismCenter, one tile per entry.
                    var sumData = dataService.GetProductStockNums(search, config);
                    //金类型
                    var goldBuyCategoryItems = new PriceMechanismCenter().GetCommonV2PriceAddList();
                    // Placeholder value; a new object is assigned on every loop pass.
                    var categoryForEach = new ResGeneralCategoryData();
                    // Customer role flag for the channel "Four9ToThree9Mark", converted to bool;
                    // it decides the merging of two price-add ids below.
                    var isHaveRoleDt = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole
                    {
                        ChannelId = "Four9ToThree9Mark"
                    }).Data.ToBool();
                    // Each entry of the price-add list becomes one candidate tile, keyed by
                    // BuyCategoryId, with its name, sort, cover image and default count.
                    foreach (var item in goldBuyCategoryItems)
                    {
                        categoryForEach = new ResGeneralCategoryData
                        {
                            PriceAddId = item.BuyCategoryId,
                            CategoryName = item.BuyCategoryName,
                            Sort = item.SortCode.Value,
                            ImageUrl = item.CoverImage,
                            CategoryId = item.BuyCategoryId,
                            CategoryValue = sumData.Where(x => x.PriceAddId == item.BuyCategoryId).Sum(y => y.Nums),
                            Unit = "件",
                            SearchParam = new
                            {
                                PriceAddIds = new List<string>() { item.BuyCategoryId },
                                CategoryId = item.CategoryId,
                            }.ToJson()

                        };
                        // Entries with the 99999 gold type keep their default count and skip the
                        // role-based adjustment.
                        if (categoryForEach.PriceAddId != EnumGoldType.GoldTypeId99999)
                        {
                            // With the role flag set, on app 2 or for DataType 43, the 317be886
                            // tile counts rows of both ids. E.g. 3 rows of 317be886 and 2 of
                            // ab71decb give 5, and the ab71decb tile is removed further down.
                            if (isHaveRoleDt && (currAppId == 2 || data.DataType == 43))
                            {
                                if (categoryForEach.PriceAddId.IsNotEmpty() && categoryForEach.PriceAddId == "317be886-9185-4d69-91f2-eb27de00bd44")
                                {
                                    categoryForEach.CategoryValue = sumData.Where(x => x.PriceAddId == "317be886-9185-4d69-91f2-eb27de00bd44" || x.PriceAddId == "ab71decb-957c-472f-a16a-99bc3a07b641").Sum(y => y.Nums);
                                }
                            }
                            else
                            {
                                // Without that combination each tile counts only rows of its own
                                // BuyCategoryId.
                                if (categoryForEach.PriceAddId.IsNotEmpty() && categoryForEach.PriceAddId == "317be886-9185-4d69-91f2-eb27de00bd44")
                                {
                                    categoryForEach.CategoryValue = sumData.Where(x => x.PriceAddId == item.BuyCategoryId).Sum(y => y.Nums);
                                }
                                else
                                {
                                    categoryForEach.CategoryValue = sumData.Where(x => x.PriceAddId == item.BuyCategoryId).Sum(y => y.Nums);
                                }
                            }
                        }

                        //免抛特价金需要跳转到三万数据  
                        if (item.BuyCategoryId == EnumPriceMechanism.PriceMechanismTJDZ)
                        {
                            // The TJDZ price-add tile gets JumpType 1 and DataType 3, and its
                            // search is rebuilt with CategoryId 1 in place of the entry's own
                            // CategoryId.
                            categoryForEach.JumpType = 1;
                            categoryForEach.DataType = 3;
                            categoryForEach.SearchParam = new
                            {
                                PriceAddIds = new List<string>() { categoryForEach.PriceAddId },
                                CategoryId = 1
                            }.ToJson();
                        }

                        //显示销售类型不为0的品类数量
                        if (categoryForEach.CategoryValue > 0)
                        {
                            // The count check runs after the adjustments above, so a merged count
                            // decides whether the tile appears.
                            categoryData.Add(categoryForEach);
                        }
                    }
                    // With the role flag set, the ab71decb tile is removed for every app and
                    // DataType, not just where its rows were merged.
                    categoryData = categoryData.WhereIF(isHaveRoleDt, n => n.PriceAddId != "ab71decb-957c-472f-a16a-99bc3a07b641").ToList();

                    // Both app paths run GetTempCategoryData with the "Classification" argument;
                    // they differ in version string and block name.
                    if (currAppId != 2)
                    {
                        // ToB uses the v20231227 version string for GetTempCategoryData.
                        categoryData = ConvertMethod.GetTempCategoryData(categoryData, "v20231227", "Classification");
                        #region 展示列表
                        resData.CategoryName = "ToB 金特色品类";
                        resData.LineImgNum = 4;
                        if (data.DataType == 43)
                        {
                            // DataType 43 only changes the block name on ToB; on ToC its name
                            // stays "ToC 金特色品类".
                            resData.CategoryName = "ToB 开放金特色";
                        }

                        resData.CategoryData = categoryData;
                        #endregion
                    }
                    else
                    {
                        // ToC uses the v20230522 version string for GetTempCategoryData.
                        categoryData = ConvertMethod.GetTempCategoryData(categoryData, "v20230522", "Classification");

                        #region 展示列表
                        resData.CategoryName = "ToC 金特色品类";
                        resData.LineImgNum = 4;
                        resData.CategoryData = categoryData;
                        #endregion
                    }
                }
                #endregion

                #region 特价大钻分数-入口
                else if (data.DataType == 53)
                {
                    #region 判断特价开关
                    // Reads the shop search settings for this customer, keeps those with
                    // CategoryId 3 and takes the TJDZ entry's PriceAddMark as the on/off switch
                    // for this block.
                    var sumSign = dataService.GetShopSearchSetting(new
                    {
                        customerId = user?.CustomerId
                    }.ToJson()).Where(t => t.CategoryId == 3).ToList()
                        .FirstOrDefault(t => t.PriceMechanismId == EnumPriceMechanism.PriceMechanismTJDZ).PriceAddMark;
                    // Anything other than 1 returns "暂未开放！" with EnumCode.zero, so the client gets
                    // a normal empty answer rather than an error, and nothing is cached.
                    if (sumSign != 1)
                    {
                        res.Msg = "暂未开放！";
                        res.Code = EnumCode.zero;
                        return res;
                    }
                    #endregion
                    #region 特价大钻分数
                    // storeNums holds diamond weights in carats; the 20分 tile searches 0.2, since
                    // 1分 is a hundredth of a carat. All five tiles share the TJDZ price mechanism
                    // and one fixed category id.
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "20分特价",
                        Sort = 1,
                        SearchParam = new
                        {
                            storeNums = new decimal[] { new decimal(0.2) },
                            PriceAddIds = new string[]
                            {
                                EnumPriceMechanism.PriceMechanismTJDZ
                            },
                            CategoryIds = new string[]
                            {
                                "a72a9fa3-784a-4a15-b60f-7198bd514d96"
                            },
                            pageIndex = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "30分特价",
                        Sort = 2,
                        SearchParam = new
                        {
                            storeNums = new decimal[] { new decimal(0.3) },
                            PriceAddIds = new string[]
                            {
                                EnumPriceMechanism.PriceMechanismTJDZ
                            },
                            CategoryIds = new string[]
                            {
                                "a72a9fa3-784a-4a15-b60f-7198bd514d96"
                            },
                            pageIndex = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });
                    // The 50分 tile covers two weights, 0.5 and 0.6, in one search.
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "50分特价",
                        Sort = 3,
                        SearchParam = new
                        {
                            storeNums = new decimal[] { new decimal(0.5), new decimal(0.6) },
                            PriceAddIds = new string[]
                            {
                                EnumPriceMechanism.PriceMechanismTJDZ
                            },
                            CategoryIds = new string[]
                            {
                                "a72a9fa3-784a-4a15-b60f-7198bd514d96"
                            },
                            pageIndex = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "1克拉特价",
                        Sort = 4,
                        SearchParam = new
                        {
                            storeNums = new decimal[] { new decimal(1) },
                            PriceAddIds = new string[]
                            {
                                EnumPriceMechanism.PriceMechanismTJDZ
                            },
                            CategoryIds = new string[]
                            {
                                "a72a9fa3-784a-4a15-b60f-7198bd514d96"
                            },
                            pageIndex = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });
                    categoryData.Add(new ResGeneralCategoryData()
                    {
                        CategoryName = "2克拉特价",
                        Sort = 5,
                        SearchParam = new
                        {
                            storeNums = new decimal[] { new decimal(2) },
                            PriceAddIds = new string[]
                            {
                                EnumPriceMechanism.PriceMechanismTJDZ
                            },
                            CategoryIds = new string[]
                            {
                                "a72a9fa3-784a-4a15-b60f-7198bd514d96"
                            },
                            pageIndex = 1
                        }.ToJson(),
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        Unit = "件"
                    });
                    // These five tiles carry no count and are not filtered, so all of them are
                    // returned whenever the switch is on.
                    resData.CategoryName = "特价大钻分数-入口";
                    resData.LineImgNum = 5;
                    resData.CategoryData = categoryData;
                    #endregion
                }
                #endregion

                #region 钻石镶嵌 首页推荐
                else if (data.DataType == 71)
                {
                    //展示内容
                    var dataList = dataService.IndexRecommendCategory("4");
                    // The ZSXQ entry of the customer's price-add relations must have PriceAddMark
                    // 1, otherwise the same "暂未开放！" answer is returned uncached.
                    var sum = dataService.GetPriceAddRelationList(user.CustomerId).FirstOrDefault(t => t.PriceMechanismId == EnumPriceMechanism.PriceMechanismZSXQ).PriceAddMark;
                    if (sum != 1)
                    {
                        res.Msg = "暂未开放！";
                        res.Code = EnumCode.zero;
                        return res;
                    }
                    // Tiles are numbered in the order IndexRecommendCategory returns them,
                    // starting at 1.
                    int sort = 1;
                    foreach (var item in dataList)
                    {
                        // Each recommended item becomes a tile without a count or image; its
                        // EnCode is used as the category id in the search.
                        categoryData.Add(new ResGeneralCategoryData()
                        {
                            CategoryName = item.Title,
                            Sort = sort,
                            SearchParam = new
                            {
                                CategoryIds = new string[] { item.EnCode },
                                PriceAddIds = new string[] { EnumPriceMechanism.PriceMechanismZSXQ },
                                pageIndex = 1
                            }.ToJson(),
                            SearchCategoryKey = EnumSearchKey.PriceMechanismIds
                        });
                        sort++;
                    }
                    resData.CategoryName = "钻石镶嵌-首页推荐";
                    // The row width equals the number of recommended items, so all of them show on
                    // one row.
                    resData.LineImgNum = dataList.Count;
                    resData.CategoryData = categoryData;
                }
                #endregion

                // RecordCount is 1 because the response is a single block object, whatever the
                // number of tiles.
                res.Data = resData;
                res.RecordCount = 1;

                // Only a block with tiles is cached, and the DataType 12 empty case also clears
                // isNeedUpdate; the non-short-circuit & evaluates both operands.
                if (resData.CategoryData.IsNotEmptyList() & isNeedUpdate)
                {
                    redisCache.WriteCache(res, targetKey, DateTime.Now.AddMinutes(LongDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // The logged exception combines the original message with the request serialized
                // to JSON, tagged with this method's name.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            // Reached after a successful build or after the catch has filled in the error.
            return res;
        }
    }
}
