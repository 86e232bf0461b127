/*
 * Builds the category tiles for a jewellery store's home page. GetIndexGeneralCategoryList first
 * verifies the caller, then fills a ResIndexGeneralCategoryData whose CategoryData list depends on
 * the requested DataType. Each tile carries a name, an image URL, a sort order, a JSON SearchParam
 * built from an anonymous object, and a CategoryValue stock count summed from DataCenter query
 * rows. The whole response is read from and written to redisCache under a key made from customer,
 * app id, MainStoneMark and DataType, so a cached non-empty result skips all branch work. The
 * finished-goods branch keeps a second, list-level cache of its own. Exceptions are caught and
 * returned inside the response together with the elapsed time.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智能首饰门店数据服务(需求数据)
    /// </summary>
    public partial class StoreData : IStoreData
    {
        #region 门店首页
        /// <summary>
        ///  门店首页分类数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResIndexGeneralCategoryData> GetIndexGeneralCategoryList(ReqInlayCategory data)
        {
            // res is returned on every path except a cache hit, which returns the cached response
            // object instead.
            ResEntity<ResIndexGeneralCategoryData> res = new ResEntity<ResIndexGeneralCategoryData>();
            #region 获取验证数据
            // Verification runs before the timer and the try block, so a failed check returns at
            // once with client's error copied into res and no Costtime set. The verified client is
            // what the user, app id and AppId lookups below read from.
            client = new VerificationHelp().Verification(); //获取验证数据
            if (client.Code != 0)
            {
                res.Error(client);
                return res;
            }
            #endregion

            // clock is passed to TimerEnd on each later exit, so Costtime reports the time spent
            // inside this method.
            var clock = CommonHelper.TimerStart();
            try
            {
                #region 获取缓存数据
                var cacheKey = "";
                var startCategory = true;

                // user and appId are resolved before the request is checked because the cache key
                // is built from them. For customer "C1" on app 2 the base key ends in "_C1_2", so
                // each customer and app has separate cached results.
                ClientEntity user = TjCommon.GetUser(client);
                int appId = Common.StoreCommon.GetCurrAppId(client);
                cacheKey = String.Format("ToolWcfService_StoreData_GetIndexGeneralCategoryList_{0}_{1}", user?.CustomerId, appId);
                // A null request or an empty DataType returns UnknownFail before any cache read or
                // data query.
                if (data.IsEmpty() || data.DataType.IsEmpty())
                {
                    res.Msg = "请求对象不能为空！";
                    res.Code = EnumCode.UnknownFail;
                    res.Costtime = CommonHelper.TimerEnd(clock);
                    return res;
                }

                //区分 首页数据 中心石数据  暂定【1 正式钻戒 2 成品首页】
                data.MainStoneMark = 1;
                // MainStoneMark has just been set to 1, so the key suffix is always "_1_" followed
                // by the DataType. Each DataType therefore caches separately for the same customer
                // and app.
                cacheKey += String.Format("_{0}_{1}", data.MainStoneMark, data.DataType);

                // startCategory starts true, so the cache is always consulted. Only the
                // finished-goods branch sets it to false, and that stops the final cache write.
                var resClient = new ResEntity<ResIndexGeneralCategoryData>();
                if (startCategory)
                {
                    resClient = redisCache.GetCache<ResEntity<ResIndexGeneralCategoryData>>(cacheKey);
                    // A hit needs at least one CategoryData entry. A cached response with null or
                    // empty data is ignored and rebuilt.
                    if (resClient != null && resClient.Data?.CategoryData?.Count > 0)
                    {
                        // The cached response is returned as stored, with only its Costtime
                        // refreshed for this call.
                        resClient.Costtime = CommonHelper.TimerEnd(clock);
                        return resClient;
                    }
                }

                // data2 collects the payload and categoryData is filled by whichever branch
                // matches DataType. If DataType matches no branch, data2 stays empty and nothing
                // is cached.
                var data2 = new ResIndexGeneralCategoryData();
                var categoryData = new List<ResGeneralCategoryData>();
                var api = new DataCenter();

                //正式钻戒
                if (data.DataType == EnumStoreIndexDataType.FormalData)
                {
                    // versionNumber is a folder segment in every image URL of this branch, so
                    // changing it moves all five ring-branch tiles to another image folder.
                    var versionNumber = "v20231030";
                    // One query returns per-category rows for this customer with MainStoneMark 1.
                    // Each fixed tile below sums the Nums of its own CategoryId; for example, rows
                    // with Nums 3 and 4 give CategoryValue 7.
                    var categoryDataAll = api.GetProductCategoryList(new StoreBaseEntity() { MainStoneMark = data.MainStoneMark, CustomerId = user.CustomerId });
                    // Each tile's image URL is the aliossUrl config value, the versioned folder,
                    // the category id and ".png?v=" plus a unique text. The query string therefore
                    // differs on every rebuild. SearchParam filters by this category and the ZSXQ
                    // price mechanism with PriceType 1.
                    categoryData.Add(new ResGeneralCategoryData { CategoryId = "00becac6-1526-4e55-86aa-056cc26cec6d", 
                        CategoryName = "戒指", 
                        ImageUrl = Config.GetValue("aliossUrl") + $"WisdomStore/categoryImage/{versionNumber}/00becac6-1526-4e55-86aa-056cc26cec6d.png?v=" + Str.GenUniqueText(), 
                        Sort = 1,
                        SearchParam = (new { CategoryId = new List<string> { "00becac6-1526-4e55-86aa-056cc26cec6d" }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "CategoryId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in categoryDataAll where x.CategoryId == "00becac6-1526-4e55-86aa-056cc26cec6d" select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // Same shape as the first tile, for the next fixed category with Sort 2.
                    categoryData.Add(new ResGeneralCategoryData { CategoryId = "947146c3-f7ee-45ab-aa5b-980c8e643a9f", 
                        CategoryName = "套链", 
                        ImageUrl = Config.GetValue("aliossUrl") + $"WisdomStore/categoryImage/{versionNumber}/947146c3-f7ee-45ab-aa5b-980c8e643a9f.png?v=" + Str.GenUniqueText(), 
                        Sort = 2,
                        SearchParam = (new { CategoryId = new List<string> { "947146c3-f7ee-45ab-aa5b-980c8e643a9f" }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "CategoryId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in categoryDataAll where x.CategoryId == "947146c3-f7ee-45ab-aa5b-980c8e643a9f" select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // Same shape again with Sort 3. The id appears in the image path, in
                    // SearchParam and in the count filter, so all three must change together.
                    categoryData.Add(new ResGeneralCategoryData { CategoryId = "86c97adf-7cbd-47b8-8c74-f476485ffc61", 
                        CategoryName = "吊坠", 
                        ImageUrl =Config.GetValue("aliossUrl") +  $"WisdomStore/categoryImage/{versionNumber}/86c97adf-7cbd-47b8-8c74-f476485ffc61.png?v=" + Str.GenUniqueText(), 
                        Sort = 3,
                        SearchParam = (new { CategoryId = new List<string> { "86c97adf-7cbd-47b8-8c74-f476485ffc61" }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "CategoryId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in categoryDataAll where x.CategoryId == "86c97adf-7cbd-47b8-8c74-f476485ffc61" select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // Fourth fixed tile, Sort 4, built the same way.
                    categoryData.Add(new ResGeneralCategoryData { CategoryId = "29ddb2ae-afb7-446a-a519-9a4c3aefac20",
                        CategoryName = "手链", 
                        ImageUrl =Config.GetValue("aliossUrl") +  $"WisdomStore/categoryImage/{versionNumber}/29ddb2ae-afb7-446a-a519-9a4c3aefac20.png?v=" + Str.GenUniqueText(), 
                        Sort = 4,
                        SearchParam = (new { CategoryId = new List<string> { "29ddb2ae-afb7-446a-a519-9a4c3aefac20" }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "CategoryId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in categoryDataAll where x.CategoryId == "29ddb2ae-afb7-446a-a519-9a4c3aefac20" select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // Fifth fixed tile, Sort 5, built the same way.
                    categoryData.Add(new ResGeneralCategoryData { CategoryId = "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead", 
                        CategoryName = "耳饰", 
                        ImageUrl =Config.GetValue("aliossUrl") +  $"WisdomStore/categoryImage/{versionNumber}/8ee38202-e31e-40d0-b0e3-5c59a1cd9ead.png?v=" + Str.GenUniqueText(), 
                        Sort = 5,
                        SearchParam = (new { CategoryId = new List<string> { "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead" }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "CategoryId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in categoryDataAll where x.CategoryId == "8ee38202-e31e-40d0-b0e3-5c59a1cd9ead" select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // LineImgNum and ImgMark are layout values passed back with the tiles.
                    // LineImgNum is 5 for this branch.
                    data2.LineImgNum = 5;
                    data2.ImgMark = 1;
                    // Tiles with zero stock are dropped, so fewer than five may be returned. If
                    // none have stock, the list is empty and the final cache write is skipped.
                    data2.CategoryData = categoryData != null ? (from t in categoryData where t.CategoryValue > 0 select t).ToList() : null;
                }
                //成品首页
                else if (data.DataType == EnumStoreIndexDataType.FinishedData)
                {
                    // The finished-goods list has its own key built from customer and app id only,
                    // without MainStoneMark or DataType.
                    var cacheKeyV1= String.Format("ToolWcfService_StoreData_GetV2IndexCategoryList_{0}_{1}", user?.CustomerId,
                        Common.StoreCommon.GetCurrAppId(client));
                    // The cached list is used only when it is non-empty; otherwise it is rebuilt
                    // from the category model below.
                    categoryData = redisCache.GetCache<List<ResGeneralCategoryData>>(cacheKeyV1);
                    if (!categoryData.IsNotEmptyList())
                    {
                        categoryData = new List<ResGeneralCategoryData>();
                        // Only root categories (ParentId "0") become tiles, taken in SortCode
                        // order, so the tile order follows SortCode.
                        var categoryNameList = (from t in api.GetV2CategoryModelList() where t.ParentId == "0" select t)
                            .OrderBy(t => t.SortCode).ToList();
                        // This stock query uses MainStoneMark 2 and the client's AppId, unlike the
                        // ring branch, which uses MainStoneMark 1.
                        var products = api.GetProductCategoryList(new StoreBaseEntity() { AppId = client.AppId, MainStoneMark = 2, CustomerId = user.CustomerId });
                        var temp = new ResGeneralCategoryData();
                        foreach (var item in categoryNameList)
                        {
                            // Category entries without an id are skipped, so they never produce a
                            // tile.
                            if (item.IsEmpty() || item.CategoryId.IsEmpty()) continue;
                            // SearchParam filters by ProductStyleCategoryIdList. The count sums
                            // the Nums of product rows with the same CategoryId, converted to int.
                            temp = new ResGeneralCategoryData()
                            {
                                CategoryName = item.CategoryName,
                                ImageUrl = item.ImageUrl,
                                Sort = item.SortCode.ToInt(),
                                CategoryId = item.CategoryId,
                                SearchParam = new { ProductStyleCategoryIdList = new List<string> { item.CategoryId }, }.ToJson(),
                                CategoryValue = (from t in products where t.CategoryId == item.CategoryId select t.Nums).Sum().ToInt(),
                                Unit = "件"
                            };
                            // Categories with no stock are not added, so the list cache only ever
                            // holds stocked categories.
                            if (temp.CategoryValue <= 0) continue;
                            categoryData.Add(temp);
                        }
                        // The list is written even when it is empty. An empty list is treated as
                        // missing on the next read, so it is rebuilt. The expiry is
                        // LongDataExpireTime minutes from config; for example, 30 keeps it for 30
                        // minutes.
                        redisCache.WriteCache(categoryData, cacheKeyV1, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                    }

                    // App 1 and app 2 get different labels and image versions. Any other app id,
                    // or an empty list, falls through to the else branch.
                    if (categoryData.IsNotEmptyList() && appId == 1)
                    {
                        data2.CategoryData = ConvertMethod.GetTempCategoryData(categoryData, verFile: "v20231227").ToList();
                        // CategoryName labels the block for app 1, and LineImgNum is 4.
                        data2.CategoryName = "ToB 款式";
                        data2.LineImgNum = 4;
                        data2.CategoryData = categoryData;
                        // res.Data is later reassigned to this same data2 after the branch chain.
                        res.Data = data2;
                    }
                    else if (categoryData.IsNotEmptyList() && appId == 2)
                    {
                        // App 2 uses the "v20230522" image version instead of app 1's "v20231227".
                        data2.CategoryData = ConvertMethod.GetTempCategoryData(categoryData, verFile: "v20230522").ToList();
                        data2.CategoryName = "ToC 款式";
                        data2.LineImgNum = 4;
                        data2.CategoryData = categoryData;
                        res.Data = data2;
                    }
                    else
                    {
                        // Clearing startCategory prevents the final cache write. res.Data is
                        // replaced by data2 afterwards, whose CategoryData is still null here.
                        startCategory = false;
                        res.Data = null;
                    }
                }
                //产品分类
                else if (data.DataType == EnumStoreIndexDataType.ProductCharacteristics)
                {
                    // The product-feature branch shows two fixed sub-category tiles, using the
                    // same image folder version as the ring branch.
                    var versionNumber = "v20231030";
                    // Rows here are keyed by CategoryItemId rather than CategoryId, and each tile
                    // sums the rows whose item id matches its own.
                    var categoryData2 = api.GetProductCategoryItemList(new StoreBaseEntity() { MainStoneMark = data.MainStoneMark, CustomerId = user.CustomerId });
                    // SearchParam filters by CategoryItemId with SearchTypeId "CategoryItemId",
                    // plus the ZSXQ mechanism and PriceType 1.
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "清新排戒", 
                        SubCategoryName = "千变万化的时尚",
                        ImageUrl = Config.GetValue("aliossUrl") + $"WisdomStore/categoryImage/{versionNumber}/016e6c21-ae84-4bd2-89b2-f1424e218d47.png?v=" + Str.GenUniqueText(), 
                        Sort = 1,
                        SearchParam = (new { CategoryItemId = new List<string> { "016e6c21-ae84-4bd2-89b2-f1424e218d47" }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "CategoryItemId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in categoryData2 where x.CategoryItemId == "016e6c21-ae84-4bd2-89b2-f1424e218d47" select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // Second item tile, Sort 2, built the same way.
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "情侣对戒", 
                        SubCategoryName = "呵护爱情 守护完美",
                        ImageUrl = Config.GetValue("aliossUrl") + $"WisdomStore/categoryImage/{versionNumber}/ff297916-d1fd-4df4-85ff-637ed29a637d.png?v=" + Str.GenUniqueText(), 
                        Sort = 2,
                        SearchParam = (new { CategoryItemId = new List<string> { "ff297916-d1fd-4df4-85ff-637ed29a637d" }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "CategoryItemId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in categoryData2 where x.CategoryItemId == "ff297916-d1fd-4df4-85ff-637ed29a637d" select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // LineImgNum is 2 for this two-tile block.
                    data2.LineImgNum = 2;
                    data2.ImgMark = 1;
                    // Zero-stock tiles are dropped here as well, so an out-of-stock block returns
                    // an empty list and is not cached.
                    data2.CategoryData = categoryData != null ? (from t in categoryData where t.CategoryValue > 0 select t).ToList() : null;
                }
                //钻重
                else if (data.DataType == EnumStoreIndexDataType.DiamondWeight)
                {
                    // These images live under a "Classification" folder, and each file is named
                    // after the classification constant.
                    var versionNumber = "v20231028";
                    var query = new ProductSearch()
                    {
                        CustomerId = user?.CustomerId,
                        MainStoneMark = 1,
                    };
                    // Stock rows for this customer with MainStoneMark 1 and the client's AppId.
                    // Each tile sums Nums by ClassificationId.
                    var productCategories = api.GetProductStockNums(query, new StoreBaseEntity() { AppId = client.AppId });

                    // Each gold-colour tile also sets a BackgroundColor hex value.
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "18K白", 
                        ImageUrl = Config.GetValue("aliossUrl") + $"WisdomStore/categoryImage/Classification/{versionNumber}/{EnumClassification.AU750White}.png?v=" + Str.GenUniqueText(), 
                        BackgroundColor = "#f0f3ff",
                        Sort = 1,
                        SearchParam = (new { ClassificationId = new List<string> { EnumClassification.AU750White }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "ClassificationId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in productCategories where x.ClassificationId == EnumClassification.AU750White select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // The yellow tile merges two classifications in both its SearchParam and its
                    // count. For example, 2 yellow plus 5 golden-yellow gives 7.
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "18K黄", 
                        ImageUrl = Config.GetValue("aliossUrl") + $"WisdomStore/categoryImage/Classification/{versionNumber}/{EnumClassification.AU750Yellow}.png?v=" + Str.GenUniqueText(), 
                        BackgroundColor = "#fff7e3",
                        Sort = 2,
                        SearchParam = (new { ClassificationId = new List<string> { EnumClassification.AU750Yellow,EnumClassification.AU750GoldenYellow }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "ClassificationId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in productCategories where x.ClassificationId == EnumClassification.AU750Yellow || x.ClassificationId == EnumClassification.AU750GoldenYellow select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // Third colour tile, Sort 3, counting a single classification.
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "18K红", 
                        ImageUrl = Config.GetValue("aliossUrl") + $"WisdomStore/categoryImage/Classification/{versionNumber}/{EnumClassification.AU750Red}.png?v=" + Str.GenUniqueText(), 
                        BackgroundColor = "#faede3",
                        Sort = 3,
                        SearchParam = (new { ClassificationId = new List<string> { EnumClassification.AU750Red }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "ClassificationId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in productCategories where x.ClassificationId == EnumClassification.AU750Red select x.Nums).Sum(y => y),
                        Unit = "件"
                    });
                    // fsIds drives both the SearchParam filter and the count, keeping them
                    // consistent. The image file, however, is named by the single AU750Fense
                    // constant.
                    List<string> fsIds = new List<string> { "47077632-fe72-46fe-9803-8efe79d04f5d", "54a34e74-c85c-4989-9530-0fcd833f88ea", "6d1d6ced-1d76-45a3-9080-5b5ce333bf86", "73874631-12b2-4625-8363-7d69bc35f341" };
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "18K分色", 
                        ImageUrl = Config.GetValue("aliossUrl") + $"WisdomStore/categoryImage/Classification/{versionNumber}/{EnumClassification.AU750Fense}.png?v=" + Str.GenUniqueText(), 
                        BackgroundColor = "#faede3",
                        Sort = 4,
                        SearchParam = (new { ClassificationId = fsIds, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, SearchTypeId = new List<string> { "ClassificationId" }, PriceType = 1 }).ToJson(),
                        CategoryValue = (from x in productCategories where fsIds.Contains(x.ClassificationId) select x.Nums).Sum(y => y),
                        Unit = "件"
                    });

                    // CategoryName labels the block; LineImgNum 4 and ImgMark 1 are the layout
                    // values.
                    data2.CategoryName = "金成色";
                    data2.LineImgNum = 4;
                    data2.ImgMark = 1;
                    // Colours with zero stock are removed before returning.
                    data2.CategoryData = categoryData != null ? (from t in categoryData where t.CategoryValue > 0 select t).ToList() : null;
                }
                //入口钻价
                else if (data.DataType == EnumStoreIndexDataType.Home || data.DataType == EnumStoreIndexDataType.GoldPriceThree)
                {
                    //产品列表
                    var query = new ProductSearch()
                    {
                        CustomerId = user?.CustomerId,
                        MainStoneMark = 2,
                    };
                    // resource is reused below for the tag stock count, so that count uses the
                    // same AppId.
                    var resource = new StoreBaseEntity() { AppId = client.AppId };
                    // Stock rows for MainStoneMark 2. Most tiles below sum Nums from this list by
                    // PriceMechanismId, GoldTypeId or ClassificationId.
                    var productCategories = api.GetProductStockNums(query, resource);//品类列表数量

                    //入口
                    var list = GoldNameHeper.GetPriceRelationList().Where(t => t.PriceMechanismId.IsNotEmpty() && t.EnabledMark == 1).OrderBy(t => t.CreateDate);

                    var temp = new ResGeneralCategoryData();
                    // index grows only when an entry reaches the end of the loop body. With
                    // entries A(3 in stock), B(skipped), C(0 in stock) and D(2 in stock), A gets
                    // Sort 1 and D gets Sort 3.
                    var index = 1;
                    // The customer role flag for channel "Four9ToThree9Mark" is combined with
                    // appId in the gold-type branch to decide how the 999 and 9999 counts are
                    // merged.
                    var channelOpenMark = new ZJCommonInfo(client)
                        .GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                    foreach (var item in list)
                    {

                        temp = new ResGeneralCategoryData()
                        {
                            PriceMechanismId = item.PriceMechanismId,
                            CategoryName = item.ParameterB,
                            Sort = index,
                            Unit = "件"
                        };

                        // JTJJ and 5D entries are compared upper-cased and skipped, and index does
                        // not advance for them. 5D stock is still counted under the 3D tile.
                        if (EnumPriceMechanism.PriceMechanismJTJJ == item.PriceMechanismId.ToUpper())
                        {
                            continue;
                        }
                        else if (EnumPriceMechanism.PriceMechanism5D == item.PriceMechanismId.ToUpper())
                        {
                            continue;
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismJPHJ)
                        {
                            // The JPHJ tile takes its count from the tag stock query instead of
                            // productCategories.
                            temp.CategoryId = "fca8e846-ca65-4d90-86e8-14eea23b3a5a";
                            temp.SearchParam = new { CategoryList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                            temp.CategoryValue = api.GetProductTagsStockNums(resource);
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismCPSC)
                        {
                            // The CPSC tile uses a fixed id with a "-2" suffix and counts rows by
                            // the CPSC mechanism.
                            temp.CategoryId = "3468aee7-05a6-4891-9981-3b368860edc7-2";
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == EnumPriceMechanism.PriceMechanismCPSC).Sum(y => y.Nums);
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                        {
                            // The AU750 mechanism maps to the 18K gold type and counts every row
                            // of that gold type, regardless of mechanism.
                            temp.CategoryId = EnumGoldType.GoldTypeId18K;
                            temp.SearchParam = new { CategoryStringList = new List<string> { EnumGoldType.GoldTypeId18K }, SearchType = 0 }.ToJson();
                            temp.CategoryValue = productCategories.Where(t => t.GoldTypeId == EnumGoldType.GoldTypeId18K).Sum(y => y.Nums);
                        }
                        else if (item.GoldTypeId.IsNotEmpty())
                        {
                            // Gold-type entries use the lower-cased GoldTypeId as id. The default
                            // count matches both the mechanism and the gold type.
                            temp.CategoryId = item.GoldTypeId.ToLower();
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == item.PriceMechanismId && t.GoldTypeId == temp.CategoryId).Sum(y => y.Nums);
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                            // The 99999 gold type keeps the default count; every other gold type
                            // has its count replaced below.
                            if (temp.CategoryId != EnumGoldType.GoldTypeId99999)
                            {
                                // With the channel flag off, or an app other than 2, the 999 tile
                                // counts only AU999-classified 999 rows. Any other gold type
                                // counts 9999 rows under the AU mechanism.
                                if (!channelOpenMark || appId != 2)
                                {
                                    if (temp.CategoryId.IsNotEmpty() && temp.CategoryId == EnumGoldType.GoldTypeId999)
                                    {
                                        temp.CategoryValue = productCategories.Where(t => t.ClassificationId == EnumClassification.AU999 && t.GoldTypeId == EnumGoldType.GoldTypeId999).Sum(y => y.Nums);
                                    }
                                    else
                                    {
                                        temp.CategoryValue = productCategories.Where(x => x.GoldTypeId == EnumGoldType.GoldTypeId9999 && x.PriceMechanismId == EnumPriceMechanism.AUPriceMechanism).Sum(y => y.Nums);
                                    }
                                }
                                else
                                {
                                    // && binds tighter than ||, so this counts rows that are
                                    // (AU999 and 999) plus rows that are (9999 and AU mechanism).
                                    // All other gold types are skipped in this mode.
                                    if (temp.CategoryId.IsNotEmpty() && (temp.CategoryId == EnumGoldType.GoldTypeId999))//计价方式为金价统一为XXXX
                                    {
                                        temp.CategoryValue = productCategories.Where(t => t.ClassificationId == EnumClassification.AU999 && t.GoldTypeId == EnumGoldType.GoldTypeId999 || t.GoldTypeId == EnumGoldType.GoldTypeId9999 && t.PriceMechanismId == EnumPriceMechanism.AUPriceMechanism).Sum(y => y.Nums);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                        else if (item.ClassificationId.IsNotEmpty())
                        {
                            // Classification entries use the classification as id but count every
                            // row with the entry's mechanism.
                            temp.CategoryId = item.ClassificationId;
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanism5G)
                        {
                            // The 5G mechanism maps to the AU5G classification id and counts rows
                            // by mechanism.
                            temp.CategoryId = EnumClassification.AU5G;
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismGF)
                        {
                            // The GF mechanism maps to the AUGF classification id, counted the
                            // same way.
                            temp.CategoryId = EnumClassification.AUGF;
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanism3D)
                        {
                            // On app 1 the 3D tile is renamed to cover 5D too. On every app its
                            // count sums both 3D and 5D rows.
                            if (appId == 1) { temp.CategoryName = "3D&5D"; }

                            temp.CategoryId = EnumClassification.AU3D;
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == EnumPriceMechanism.PriceMechanism3D || t.PriceMechanismId == EnumPriceMechanism.PriceMechanism5D).Sum(y => y.Nums);
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950)
                        {
                            // PT950 maps to its classification id and counts by mechanism.
                            temp.CategoryId = EnumClassification.PT950;
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismJXY)
                        {
                            // JXY maps to its classification id and counts by mechanism.
                            temp.CategoryId = EnumClassification.AUJXY;
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                        }
                        else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismUnit)//打磨工艺
                        {
                            // The Unit mechanism uses its own mechanism id as the category id.
                            temp.CategoryId = EnumPriceMechanism.PriceMechanismUnit;
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                        }
                        else
                        {
                            // Any other mechanism uses its id as the category id and counts rows
                            // by that mechanism.
                            temp.CategoryValue = productCategories.Where(t => t.PriceMechanismId == item.PriceMechanismId).Sum(y => y.Nums);
                            temp.CategoryId = item.PriceMechanismId;
                            temp.SearchParam = new { CategoryStringList = new List<string> { temp.CategoryId }, SearchType = 0 }.ToJson();
                            if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismZSXQ)
                            {
                                // ZSXQ and TJDZ tiles get JumpType 1 with DataType 2 or 3. Their
                                // SearchParam is replaced with a mechanism filter and PriceType 1.
                                temp.JumpType = 1;
                                temp.DataType = 2;
                                temp.SearchParam = new { PriceMechanismId = new List<string> { item.PriceMechanismId }, PriceType = 1 }.ToJson();
                            }
                            else if (item.PriceMechanismId == EnumPriceMechanism.PriceMechanismTJDZ)
                            {
                                temp.JumpType = 1;
                                temp.DataType = 3;
                                temp.SearchParam = new { PriceMechanismId = new List<string> { item.PriceMechanismId }, PriceType = 1 }.ToJson();
                            }
                        }
                        // Every non-empty id is lower-cased, including ids taken from constants.
                        if (temp.CategoryId.IsNotEmpty()) temp.CategoryId = temp.CategoryId.ToLower();
                        // Only tiles with positive stock are kept, but index still advances for
                        // the ones dropped.
                        if (temp.CategoryValue > 0) categoryData.Add(temp);
                        index++;
                    }
                // For every app except 2, tiles pass through GetTempCategoryData with the ToB
                // image version. Only GoldPriceThree is further filtered by the customer's shop
                // settings.
                if (appId != 2)
                {
                        categoryData = ConvertMethod.GetTempCategoryData(categoryData, "v20231227", "Classification");
                        data2.CategoryName = "ToB 金特色品类";
                        data2.LineImgNum = 4;
                        if (data.DataType == EnumStoreIndexDataType.GoldPriceThree)
                        {
                            // Only shop settings with CategoryId 3 are matched against the tiles.
                            var customConfiguration = api.GetShopSearchSetting(new { customerId = user?.CustomerId }.ToJson()).Where(t => t.CategoryId == 3).ToList();
                            categoryData = OwnDataConvert.GetMatchingCategoryData(categoryData, customConfiguration);

                            data2.CategoryName = "ToB 开放金特色";
                        }
                        data2.CategoryData = categoryData;
                    }
                    else
                    {
                        // App 2 always uses the ToC image version and is always filtered by the
                        // customer's CategoryId 3 shop settings.
                        categoryData = ConvertMethod.GetTempCategoryData(categoryData, "v20230522", "Classification");
                        var customConfiguration = api.GetShopSearchSetting(new { customerId = user?.CustomerId }.ToJson()).Where(t => t.CategoryId == 3).ToList();
                        categoryData = OwnDataConvert.GetMatchingCategoryData(categoryData, customConfiguration);

                        data2.CategoryName = "ToC 金特色品类";
                        data2.LineImgNum = 4;
                        data2.CategoryData = categoryData;
                    }
                }
                //特价大钻
                else if (data.DataType == EnumStoreIndexDataType.PriceSpecial)
                {
                    // PriceAddMark comes from the first CategoryId 3 setting with the TJDZ
                    // mechanism. No setting gives null, which fails the check the same way as any
                    // value other than 1.
                    var fcustomConfiguration = api.GetShopSearchSetting(new { customerId = user?.CustomerId }.ToJson()).FirstOrDefault(t => t.CategoryId == 3 && t.PriceMechanismId == EnumPriceMechanism.PriceMechanismTJDZ)?.PriceAddMark;
                    if (fcustomConfiguration != 1)
                    {
                        // A closed feature returns Success with a message and no Data, and nothing
                        // is cached.
                        res.Msg = "暂未开放！";
                        res.Code = EnumCode.Success;
                        res.Costtime = CommonHelper.TimerEnd(clock);
                        return res;
                    }
                    // Each of the five fixed tiles filters TJDZ products by MainRangeIndex values;
                    // the 50-point tile covers both 0.5 and 0.6. No CategoryValue is set, so no
                    // zero-stock filtering applies here.
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "20分特价", Sort = 1, SearchParam = (new { MainRangeIndex = new List<decimal> { 0.2m }, PriceMechanismCategory = new List<string> { EnumPriceMechanism.PriceMechanismTJDZ }, SearchType = 1 }).ToJson(), Unit = "件" });
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "30分特价", Sort = 2, SearchParam = (new { MainRangeIndex = new List<decimal> { 0.3m }, PriceMechanismCategory = new List<string> { EnumPriceMechanism.PriceMechanismTJDZ }, SearchType = 1 }).ToJson(), Unit = "件" });
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "50分特价", Sort = 3, SearchParam = (new { MainRangeIndex = new List<decimal> { 0.5m, 0.6m }, PriceMechanismCategory = new List<string> { EnumPriceMechanism.PriceMechanismTJDZ }, SearchType = 1 }).ToJson(), Unit = "件" });
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "1克拉特价", Sort = 4, SearchParam = (new { MainRangeIndex = new List<decimal> { 1m }, PriceMechanismCategory = new List<string> { EnumPriceMechanism.PriceMechanismTJDZ }, SearchType = 1 }).ToJson(), Unit = "件" });
                    categoryData.Add(new ResGeneralCategoryData { CategoryName = "2克拉特价", Sort = 5, SearchParam = (new { MainRangeIndex = new List<decimal> { 2m }, PriceMechanismCategory = new List<string> { EnumPriceMechanism.PriceMechanismTJDZ }, SearchType = 1 }).ToJson(), Unit = "件" });


                    data2.CategoryName = "特价大钻分数-入口";
                    data2.LineImgNum = 5;
                    data2.CategoryData = categoryData;
                }
                //钻石镶嵌
                else if (data.DataType == EnumStoreIndexDataType.DiamondInlay)
                {
                    // Recommended category bricks are fetched with code "4". This fetch happens
                    // before the open check, so it also runs when the feature is closed.
                    var brickSettings = api.IndexRecommendCategory("4");
                    var fcustomConfiguration = api.GetShopSearchSetting(new { customerId = user?.CustomerId }.ToJson()).FirstOrDefault(t => t.CategoryId == 3 && t.PriceMechanismId == EnumPriceMechanism.PriceMechanismZSXQ)?.PriceAddMark;
                    // The same PriceAddMark check as the special-price branch, here for the ZSXQ
                    // mechanism.
                    if (fcustomConfiguration != 1)
                    {
                        res.Msg = "暂未开放！";
                        res.Code = EnumCode.Success;
                        res.Costtime = CommonHelper.TimerEnd(clock);
                        return res;
                    }
                    // Sort starts at 1 and follows the order of the bricks. Each SearchParam
                    // filters ZSXQ products by the brick's EnCode in ParameterC.
                    int numberIndex = 1;
                    foreach (var item in brickSettings)
                    {
                        categoryData.Add(new ResGeneralCategoryData { CategoryName = item.Title, Sort = numberIndex, SearchParam = (new { ParameterC = new List<string> { item.EnCode }, PriceMechanismId = new List<string> { EnumPriceMechanism.PriceMechanismZSXQ }, PriceType = 1 }).ToJson() });
                        numberIndex += 1;
                    }

                    data2.CategoryName = "钻石镶嵌-首页推荐";
                    // LineImgNum equals the number of bricks, so all bricks are laid out in one
                    // row value.
                    data2.LineImgNum = brickSettings.Count;
                    data2.CategoryData = categoryData;
                }

                // Every branch that did not return early ends here; RecordCount is always 1.
                res.Data = data2;
                res.RecordCount = 1;

                // The response is cached only when it has tiles and startCategory is still true.
                // The expiry is ZJDataInfo.LongDataExpireTime minutes.
                if (data2.CategoryData.IsNotEmptyList() && startCategory)
                {
                    redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(ZJDataInfo.LongDataExpireTime));
                }
                #endregion
            }
            catch (Exception err)
            {
                // The error message is extended with the request serialized as JSON and tagged
                // with this method's name.
                res.Error(new Exception(err.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Set on both the success and exception paths before returning.
            res.Costtime = CommonHelper.TimerEnd(clock);
            return res;
        }
        #endregion
    }
}
