/*
 * Builds the category lists for the store's home page, each entry carrying a product count, and
 * caches them in Redis under a key per customer. GetClassificationList reads the cache and, on a
 * miss, runs one stock query. It then assembles fixed gold-type entries, whitelisted
 * classifications and price-mechanism entries, each counted by summing the matching rows. The list
 * is cached, sorted, and wrapped in a single layout block inside a ResListEntity.
 * GetIndexCategoryList follows the same read-or-rebuild pattern for top-level categories. Both
 * methods can replace the shared client field and use the class's redisCache, dataService and
 * DataExpireTime.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Loger;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 接口实现类
    /// zhaojin 数据部分 v2版本，兼容v1版本，接口可以返回 ToolEntity中Type中的 nums 字段
    /// </summary>
    public partial class ZJDataInfoV2
    {


        /// <summary>
        /// 获取精品商城首页分类
        /// </summary>
        /// <returns></returns>
        public ResListEntity<List<ResIndexCategoryData>> GetClassificationList(StoreBaseEntity data, RequestHead<ClientEntity> Client = null)
        {
            // The result stays empty until the try block fills it; on an exception, result.Error
            // fills it instead.
            var result = new ResListEntity<List<ResIndexCategoryData>>();
            if (Client != null)
            {
                // This overwrites the instance's client field, so TjCommon.GetUser,
                // StoreCommon.GetCurrAppId and ZJCommonInfo all use the caller's header. When
                // Client is null, the field keeps its earlier value.
                client = Client;
            }
            try
            {
                var _currUser = TjCommon.GetUser(client);
                var list = new List<ResIndexCategoryData>();
                // This version string is a folder segment in every ImageUrl below, so changing it
                // moves all the category images at once.
                var classificationVersion = "v20211117";
                var _idexCategory = new ResIndexCategoryData();
                var _appId = StoreCommon.GetCurrAppId(client);
                //Redis缓存 key字段
                var redisKey1 = $"zhaojinapi_IndexCategoryData_{new StackTrace().GetFrame(0).GetMethod().Name}_{(_appId == 1 ? 1 : client.AppId.ToInt())}_{_currUser?.CustomerId}";


                // The cache key holds the method name, then "1" when the current app id is 1 and
                // otherwise client.AppId as an int, then the customer id. When there is no user,
                // the last segment is empty, so every such caller shares one entry.
                var redisData = new List<ResCategoryData>();
                redisData = redisCache.GetCache<List<ResCategoryData>>(redisKey1);
                // An empty cached list counts as a miss, just like a null one, so the list is
                // rebuilt.
                if (!redisData.IsNotEmptyList())
                {
                    // The stock query uses data.CustomerId, which is filled from the current user
                    // only when the request left it empty. The cache key always uses the current
                    // user's id.
                    if (data.CustomerId.IsEmpty())
                    {
                        data.CustomerId = _currUser?.CustomerId;
                    }
                    // The role mark's Data is converted to bool. It decides the branch below and
                    // is passed to the stock query as Four9ToThree9Mark 1 or 0.
                    bool showFour = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }, null).Data.ToBool();
                    // This single stock query feeds every count below; each CategoryValue sums
                    // Nums over a filtered subset of this list.
                    var _productNumslist= dataService.GetProductStockNums(new ProductSearch() { CustomerId = data.CustomerId, Four9ToThree9Mark = showFour ? 1 : 0, MainStoneMark = 2 }, null);
                    var nums = 0;
                    redisData = new List<ResCategoryData>();
                    var ids = new List<string>();
                   
                    // The separate 999 and 999.9 entries are built unless showFour is true and the
                    // app id is 2. For example, showFour true with app id 1 still takes this
                    // branch.
                    if (!showFour||_appId!=2)
                    {
                        #region 正常逻辑
                        // This entry counts only rows whose classification is AU999 and whose gold
                        // type is 999.
                        redisData.Add(new ResCategoryData
                        {
                            PriceMechanismId = EnumPriceMechanism.AUPriceMechanism,//折合价格
                            CategoryName = "足金999",
                            CategoryId = EnumGoldType.GoldTypeId999,

                            ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/" + EnumGoldType.GoldTypeId999 + ".png?v=" + Str.GenUniqueText(),
                            Sort = 1,
                            SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                            CategoryValue = _productNumslist.Where(x => x.ClassificationId == EnumClassification.AU999 && x.GoldTypeId == EnumGoldType.GoldTypeId999).Sum(y => y.Nums),
                            Unit = "件"
                        });

                        // This entry counts gold type 9999 rows priced under the AU mechanism,
                        // whatever their classification.
                        redisData.Add(new ResCategoryData
                        {
                            PriceMechanismId = EnumPriceMechanism.AUPriceMechanism,//折合价格
                            CategoryName = "足金999.9",
                            CategoryId = EnumGoldType.GoldTypeId9999,

                            ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/" + EnumGoldType.GoldTypeId9999 + ".png?v=" + Str.GenUniqueText(),
                            Sort = 2,
                            SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                            CategoryValue = _productNumslist.Where(x => x.GoldTypeId == EnumGoldType.GoldTypeId9999 && x.PriceMechanismId == EnumPriceMechanism.AUPriceMechanism).Sum(y => y.Nums),
                            Unit = "件"
                        });
                        #endregion
                    }
                    else
                    {
                        #region 移除 足金999.9展示
                        // In this branch one entry absorbs the 999.9 stock. Since && binds tighter
                        // than ||, the filter is (AU999 and 999) or (9999 and AU mechanism). For
                        // example, 5 rows plus 3 rows shows 8.
                        redisData.Add(new ResCategoryData
                        {
                            PriceMechanismId = EnumPriceMechanism.AUPriceMechanism,//折合价格
                            CategoryName = "足金999",
                            CategoryId = EnumGoldType.GoldTypeId999,

                            ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/" + EnumGoldType.GoldTypeId999 + ".png?v=" + Str.GenUniqueText(),
                            Sort = 1,
                            SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                            CategoryValue = _productNumslist.Where(x => x.ClassificationId == EnumClassification.AU999&&x.GoldTypeId==EnumGoldType.GoldTypeId999 || (x.GoldTypeId == EnumGoldType.GoldTypeId9999&&x.PriceMechanismId==EnumPriceMechanism.AUPriceMechanism)).Sum(y => y.Nums),
                            Unit = "件"
                        });
                        #endregion
                    }

                    // This entry counts every gold type 99999 row, with no price-mechanism filter.
                    redisData.Add(new ResCategoryData
                    {
                        PriceMechanismId = EnumPriceMechanism.AUPriceMechanism,//折合价格
                        CategoryName = "足金999.99",
                        CategoryId = EnumGoldType.GoldTypeId99999,

                        ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/" + EnumGoldType.GoldTypeId99999 + ".png?v=" + Str.GenUniqueText(),
                        Sort = 3,
                        SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                        CategoryValue = _productNumslist.Where(x => x.GoldTypeId == EnumGoldType.GoldTypeId99999).Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // The fixed id serves as both the CategoryId and the image file name, and
                    // searches use the tag key.
                    redisData.Add(new ResCategoryData
                    {
                        CategoryName = "精品黄金",
                        CategoryId = "fca8e846-ca65-4d90-86e8-14eea23b3a5a",

                        ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/" + "fca8e846-ca65-4d90-86e8-14eea23b3a5a.png?v=" + Str.GenUniqueText(),
                        Sort = 4,
                        SearchCategoryKey = EnumSearchKey.TagItemId,
                        CategoryValue = nums,
                        Unit = "件"
                    });

                    // The whitelist is lowercase and model ids are lowercased before the check, so
                    // a model id matches in any case.
                    var classificationIds = new List<string> { "2e425b65-d262-4b58-a747-f268051189fb", "46515f67-62ed-4a9f-aefb-da0356b9c836", "e93f4fd4-eb4f-4728-8386-b6d687687eed", "ea768579-476a-402c-97c3-bbc63333c01c", "e5d621cc-5927-4efd-98a6-d163c416b99a", "751e40de-d364-48b2-bdf8-ed540c33beed", "8b70dc5f-539c-4c52-b764-409c0379bfe5", "2501e142-9b5f-4630-b378-41adc89b57d0" };
                    // The classifications keep the model list's order, which sets their Sort
                    // numbers.
                    var classification = dataService.GetClassificationModelList()?.Where(t => classificationIds.Contains(t.ClassificationId.ToLower()));
                    // Sort grows only when an entry is added, so skipped items leave no gaps. For
                    // example, 8 matches with 2 skipped give Sort 5 through 10.
                    int Sort = 5;
                    foreach (var item in classification)
                    {
                        // These checks drop classifications with SortCode 100 or more, the three
                        // listed ids, and names containing "18K", which gets its own entry below.
                        if (item.SortCode >= 100
                            || item.ClassificationId == "99e42314-fc51-40cb-90f6-84bb4d63985b" //铂金钯金(钯金 铂金之类的名字 )
                            || item.ClassificationId == "6af9811e-6b11-4f1e-b654-b5a72d548f03" //铂金钯金(钯金 铂金之类的名字 )
                            || item.ClassificationId == "4c61232f-34df-443c-a9a3-7e48e9cc6673" //铂金钯金(钯金 铂金之类的名字 )
                            || item.ClassificationName.Contains("18K"))
                            continue;
                        // Counts here compare the classification id exactly, unlike the lowercased
                        // whitelist check above.
                        redisData.Add(new ResCategoryData
                        {
                            CategoryName = item.ClassificationName,
                            CategoryId = item.ClassificationId,

                            ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/" + item.ClassificationId + ".png?v=" + Str.GenUniqueText(),
                            Sort = Sort++,
                            SearchCategoryKey = EnumSearchKey.ClassificationId,
                            CategoryValue = _productNumslist.Where(x => x.ClassificationId == item.ClassificationId).Sum(y => y.Nums),
                            Unit = "件"
                        });
                        ids.Add(item.ClassificationId);
                    }
                    ids.Add(Config.GetValue("Classification18K"));
                    // Sort 99 is shared by the next three entries as well; their relative order
                    // comes from insertion, since OrderBy is stable.
                    redisData.Add(new ResCategoryData
                    {
                        PriceMechanismId = EnumPriceMechanism.AU750PriceMechanism,//折合价格
                        CategoryName = "18K金",
                        CategoryId = EnumGoldType.GoldTypeId18K,

                        ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/" + EnumGoldType.GoldTypeId18K + ".png?v=" + Str.GenUniqueText(),
                        Sort = 99,
                        SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                        CategoryValue = _productNumslist.Where(x => x.GoldTypeId == EnumGoldType.GoldTypeId18K).Sum(y => y.Nums),
                        Unit = "件"
                    });

                    // No ImageUrl is set here, and the price mechanism id is reused as the
                    // CategoryId.
                    redisData.Add(new ResCategoryData
                    {
                        PriceMechanismId = EnumPriceMechanism.PriceMechanismHJXQ,//折合价格
                        CategoryName = "黄金镶嵌",
                        CategoryId = EnumPriceMechanism.PriceMechanismHJXQ,//折合价格
                        Sort = 99,
                        SearchCategoryKey = EnumSearchKey.ClassificationId,
                        CategoryValue = _productNumslist.Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanismHJXQ).Sum(y => y.Nums),
                        Unit = "件"
                    });
                    // JumpType and DataType are set only on this entry and the next one, and both
                    // search by PriceMechanismIds.
                    redisData.Add(new ResCategoryData
                    {
                        JumpType = 1,
                        DataType = 2,
                        PriceMechanismId = EnumPriceMechanism.PriceMechanismZSXQ,
                        CategoryName = "钻石镶嵌",
                        CategoryId = EnumPriceMechanism.PriceMechanismZSXQ,
                        Sort = 99,
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        CategoryValue = _productNumslist.Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanismZSXQ).Sum(y => y.Nums),
                        Unit = "件"
                    });
                    redisData.Add(new ResCategoryData
                    {
                        JumpType = 1,
                        DataType = 3,
                        PriceMechanismId = EnumPriceMechanism.PriceMechanismTJDZ,
                        CategoryName = "特价大钻",
                        CategoryId = EnumPriceMechanism.PriceMechanismTJDZ,
                        Sort = 99,
                        SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                        CategoryValue = _productNumslist.Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanismTJDZ).Sum(y => y.Nums),
                        Unit = "件"
                    });



                    // Sort 10 places this entry among the classification entries. Its image comes
                    // from a temp folder under a different id than its CategoryId.
                    redisData.Add(new ResCategoryData
                    {
                        PriceMechanismId = EnumPriceMechanism.PriceMechanismCPSC,//折合价格
                        CategoryName = "成品配饰",
                        CategoryId = "3468aee7-05a6-4891-9981-3b368860edc7-2",

                        ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/temp/" + "03e58999-599d-45d7-8c55-d040f62b2d89.png?v=" + Str.GenUniqueText(),
                        Sort = 10,
                        SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                        CategoryValue = _productNumslist.Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanismCPSC).Sum(y => y.Nums),
                        Unit = "件"
                    });


                    // The cached list includes each ImageUrl's ?v= token, so the token stays the
                    // same until the entry expires after DataExpireTime minutes and is rebuilt.
                    redisCache.WriteCache(redisData, redisKey1, DateTime.Now.AddMinutes(DataExpireTime));
                }
                // Sorting happens after the read, so cached data stays in insertion order, and
                // items with equal Sort values keep that order.
                _idexCategory.CategoryData = redisData.OrderBy(x => x.Sort).ToList();
                // The ClassificationNum config value, converted to int, sets LineImgNum.
                _idexCategory.LineImgNum = Config.GetValue("ClassificationNum").ToInt();
                _idexCategory.CategoryName = "品类";
                _idexCategory.ImgMark = 1;
                // The response always holds exactly one layout block.
                list.Add(_idexCategory);


                result.Data = list;
                result.Code = EnumCode.Success;
                result.Msg = "获取成功";
                // Only the success path writes this end-of-method log line.
                Utils.WriteLog(" End\t " + new StackTrace().GetFrame(0).GetMethod().Name, false);
            }
            catch (Exception ex)
            {
                // Only the caught exception's message is kept, followed by the request serialized
                // as JSON, and it is reported under this method's name.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }




        /// <summary>
        /// 获取首页类目
        /// </summary>
        /// <returns></returns>
        public List<ResCategoryData> GetIndexCategoryList(RequestHead<ClientEntity> Client = null)
        {
            // This replaces the shared client field in the same way as GetClassificationList.
            if (Client != null)
            {
                client = Client;
            }
            var _currUser = TjCommon.GetUser(client);
            // This key has a different prefix and no app id, so all apps share one entry per
            // customer. With no user, the suffix is empty.
            string key = $"ToolWcfService_ZJDataInfoV2_{new StackTrace().GetFrame(0).GetMethod().Name}_{_currUser?.CustomerId}";
            List<ResCategoryData> redisData = redisCache.GetCache<List<ResCategoryData>>(key);
            // An empty cached list is rebuilt here, so a customer with no categories queries again
            // on every call.
            if (!redisData.IsNotEmptyList())
            {
                redisData = new List<ResCategoryData>();
                // Only top-level categories, those with ParentId "0", are listed.
                var result = dataService.GetCategoryModelList().Where(t => t.ParentId == "0");
                // This fetches counts per category for the customer, which are summed by matching
                // CategoryId below.
                var productCategory = dataService.GetProductCategoryList(new StoreBaseEntity() { CustomerId = _currUser?.CustomerId });
                foreach (var item in result)
                {
                    // Sort is copied from SortCode, but this method applies no ordering, so
                    // entries come back in model order.
                    redisData.Add(new ResCategoryData
                    {
                        CategoryId = item.CategoryId,
                        CategoryName = item.CategoryName,
                        ImageUrl = item.ImageUrl,
                        Sort = item.SortCode.ToInt(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = productCategory.Where(t => t.CategoryId == item.CategoryId).Sum(t => t.Nums).ToInt(),
                        Unit = "件"
                    });
                }
                // The list is cached even when empty, but the empty check above treats that as a
                // miss on the next call.
                redisCache.WriteCache(redisData, key, DateTime.Now.AddMinutes(DataExpireTime));
            }
            // The caller gets the cached list or the fresh one without wrapping, so errors
            // propagate as exceptions.
            return redisData;
        }

    }
}
