/*
 * Builds the filter panel for a product-list search. It validates the request and derives a Redis
 * cache key from the filters that hold at most one value each. It turns a special-zone or
 * favourites selection into product ids. On a cache miss it filters in-memory product and album
 * snapshots with an expression built from the search, then emits ordered filter groups: category,
 * classification, gold type, weight, size, sub-category and tag groups. The method shares the
 * instance fields client, redisCache, dataService, productAlbums and searchProducts, and any
 * exception is folded into the returned result.
 */
using Dapper;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2 
    {
        public ResEntity<ResProductListConditionModel> GetProductConditionModelV2(ReqProductListCondition data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResProductListConditionModel> result = new ResEntity<ResProductListConditionModel>().Create();
           // The passed header is stored in the instance field rather than a local, so GetUser and
           // every ZJCommonInfo built below use it, as do later calls on this instance.
           if(Client != null) 
                client = Client ;
            try
            {
              
                var customerInfo = TjCommon.GetUser(client);
                string cacheKey = "";
                bool hasCache = true;
                // The key starts with the customer code, so each customer gets separate cached
                // panels; later steps only append "_value" segments to it.
                cacheKey = "ToolWcfService_ZJDataInfoV2_GetProductListConditionModel_" + customerInfo?.CustomerEnCode;
                Utils.WriteLog(data.ToJson() + "," + cacheKey,false);
                if (data.ProductSearch == null)
                {
                    result.Code = EnumCode.fail;
                    result.Msg = "搜索参数不能为空！";
                    return result;
                }
                // Each list filter follows one rule: exactly one value appends it to the key, and
                // two or more values turn caching off. For example, customer "C01" with price
                // mechanism "P1" and category "K2" gives "..._C01_P1_K2". Once hasCache is false,
                // later single-value filters no longer extend the key.
                if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() && hasCache == true)
                {
                    if (data.ProductSearch.PriceMechanismIds.Count == 1 && hasCache == true)//只有一種價格
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.PriceMechanismIds[0];
                        hasCache = true; //搜索头部不影响缓存
                    }
                    else
                        hasCache = false;
                }

                if (data.ProductSearch.PriceAddId.IsNotEmptyList())
                {
                    if (data.ProductSearch.PriceAddId.Count == 1 && hasCache)//只有一個規則
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.PriceAddId[0];
                        hasCache = true; //搜索头部不影响缓存
                    }
                    else
                        hasCache = false;
                }
                if (data.ProductSearch.CategoryId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryId.Count == 1 && hasCache == true)//只有一個主類別
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.CategoryId[0];
                        hasCache = true; //搜索头部不影响缓存
                    }
                    else
                        hasCache = false;
                }
                if (data.ProductSearch.ClassificationId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ClassificationId.Count == 1 && hasCache == true)//只有1個金特色類別
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.ClassificationId[0];
                        hasCache = true; //搜索头部不影响缓存
                    }
                    else
                        hasCache = false;
                }
                if (data.ProductSearch.CategoryItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryItemId.Count == 1 && hasCache == true)//只有一個細分類
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.CategoryItemId[0];
                        hasCache = true; //搜索头部不影响缓存
                    }
                    else
                        hasCache = false;
                }
                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.GoldTypeItemId.Count == 1 && hasCache == true)//只有一個金種類
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.GoldTypeItemId[0];
                        hasCache = true; //搜索头部不影响缓存
                    }
                    else
                        hasCache = false;
                }
                // Tag and product-id filters have no key segment, so any value in them turns
                // caching off.
                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                    hasCache = false;
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                    hasCache = false;
                // Any free-text search, nonzero weight bound or non-empty size bound turns caching
                // off, because these values are not in the key.
                if (!data.ProductSearch.SearchString.IsEmpty()
                    || data.ProductSearch.GoldWeightStart != 0 || data.ProductSearch.GoldWeightEnd != 0
                    || !data.ProductSearch.SizeStrStart.ToInt().IsEmpty() || !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty()
                    && hasCache == true)
                {
                    hasCache = false;
                }

                // The main-stone mark is appended to the key but never turns caching off.
                if (!data.ProductSearch.MainStoneMark.IsEmpty() && hasCache == true)
                {
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.MainStoneMark;
                    }
                }
                //品牌專區 尖貨或者潮玩
                if (data.ProductSearch.SpecialTypeId.IsNotEmptyList())
                {
                    // Only the first special type id is looked up, and its product ids replace
                    // ProductId below. That replacement happens after the ProductId check above,
                    // so it does not turn caching off.
                    ZJCommonInfo cmInfo = new ZJCommonInfo(client);
                    List<SpecialDetailsEntity> List = null;
                    List = cmInfo.GetSpecialDetails(new { SpecialTypeId = data.ProductSearch.SpecialTypeId.FirstOrDefault() }.ToJson()).ToList();
                    // An empty special zone returns success with an empty panel and "暂无数据". This
                    // early return is never written to the cache.
                    if(!List.IsNotEmptyList())
                    {
                        result.Data = new ResProductListConditionModel();
                        result.Code = Learun.Util.EnumCode.success;
                        result.Msg = "暂无数据";
                        return result;
                    }
                    data.ProductSearch.ProductId = List?.Select(t => t.DataId).ToList();
                    if (hasCache == true)
                    {
                        cacheKey = cacheKey + "_" +data.ProductSearch.SpecialTypeId[0];
                        hasCache = true; //搜索头部不影响缓存
                    }
                }
                if(data.ProductSearch.ProductTopId.IsNotEmptyList() && hasCache == true)
                {
                    cacheKey = cacheKey + "_" + data.ProductSearch.ProductTopId[0];
                    hasCache = true; //搜索头部不影响缓存
                }
                //我的收藏
                if (data.ProductSearch.CollectorId.IsNotEmpty())
                {
                    List<CustomerCollectionEntity> plan = null;
                    // The favourites list is read by collector id; like the special zone, an empty
                    // list returns an empty success result, and otherwise its product ids replace
                    // ProductId.
                    plan = new StoreCustomerCollectionBLL().GetWcfPageList(new { data.ProductSearch.CollectorId }.ToJson(), null).ToList();
                    if (!plan.IsNotEmptyList())
                    {
                        result.Data = new ResProductListConditionModel();
                        result.Code = Learun.Util.EnumCode.success;
                        result.Msg = "暂无数据";
                        return result;
                    }
                    data.ProductSearch.ProductId = plan.Select(t => t.ProductId).ToList();
                    if (hasCache == true)
                    {
                        // The favourite count is part of the key, so adding or removing a
                        // favourite produces a new key instead of reusing a stale panel.
                        cacheKey = cacheKey + "_" + data.ProductSearch.CollectorId + string.Format("_{0}", plan.Count());
                        hasCache = true; //搜索头部不影响缓存
                    }
                }
                // Hidden keys change which groups are emitted, so all of them are joined into the
                // key in request order.
                if (data.ProductSearch.HideKeys.IsNotEmptyList() && hasCache == true)
                    cacheKey = cacheKey + "_" + string.Join("_", data.ProductSearch.HideKeys);
                // CustomerId is assigned after the key is built. If GetUser returned null, this
                // dereference throws and the exception is reported through result.Error.
                data.ProductSearch.CustomerId = customerInfo.CustomerId;

                if (hasCache)
                { //只有单选品尖过滤条件才走缓存
                    // A cached entry is returned only when its code is success, so a stored
                    // failure never short-circuits a fresh build.
                    ResEntity<ResProductListConditionModel> getCacheInfo = redisCache.GetCache<ResEntity<ResProductListConditionModel>>(cacheKey);
                    if (getCacheInfo.IsNotEmpty() && getCacheInfo.Code == EnumCode.success)
                    {
                        return getCacheInfo;
                    }
                }

                if (data.ProductSearch == null)
                {
                    result.Code = EnumCode.fail;
                    result.Msg = "搜索参数不能为空！";
                    return result;
                }
                // This customer role flag is sent to the expression builder through the search as
                // 1 or 0. It also removes one fixed gold type from the gold type group below.
                var Four9ToThree9Mark = (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool());
                data.ProductSearch.Four9ToThree9Mark = Four9ToThree9Mark ? 1 : 0;
                var main = new ResProductListConditionModel();
                List<ProductListConditionModel> WinProductListConditionItems = new List<ProductListConditionModel>();

                var CategoryModels = dataService.GetCategoryModels();
                var GoldTypeModels = dataService.GetGoldTypes();
                var ClassificationModels = dataService.GetClassificationModels();
                //主鉑具有的相册(主鉑页面)
                //主鉑具有的相册
                var CacheMark_GetSearchProductAlbums = "CacheMark_GetSearchProductAlbums";
                var cacheAlbumKey = redisCache.GetCache<string>(CacheMark_GetSearchProductAlbums);
                // The Redis marker acts as an expiry for the in-process album list. When the
                // marker has expired or the list is empty, the list is reloaded and the marker is
                // rewritten for 35 minutes.
                if (!productAlbums.IsNotEmptyList() || cacheAlbumKey.IsEmpty())
                {
                     productAlbums = dataService.GetSearchProductAlbums();
                    redisCache.WriteCache(CacheMark_GetSearchProductAlbums, CacheMark_GetSearchProductAlbums, DateTime.Now.AddMinutes(35));
                }
                //商品本身
                var CacheMark_GetSearchProductMain = "CacheMark_GetSearchProductMain";
                var cacheProductKey = redisCache.GetCache<string>(CacheMark_GetSearchProductMain);
                // The product snapshot uses the same marker scheme, with its own key and the same
                // 35-minute lifetime.
                if (!searchProducts.IsNotEmptyList() || cacheProductKey.IsEmpty())
                {
                     searchProducts = dataService.GetSearchProductMain();
                    redisCache.WriteCache(CacheMark_GetSearchProductMain, CacheMark_GetSearchProductMain, DateTime.Now.AddMinutes(35));
                }
                var plusTagItems = dataService.GetSearchBaseTags();
                var allPriceMechanismModels = dataService.GetAllPriceMechanismDetails(data?.CustomerId);
                var expressionFilter = LinqExtensions.True<SearchProductMainModel>();

                // The filter starts from an always-true predicate and is extended by reference
                // from the serialized search and the customer's price mechanisms, so a search with
                // no conditions keeps every product.
                ExpressionHelper.GetV2ExpProductFunc(data.ProductSearch.ToJson(),ref expressionFilter, null, null, allPriceMechanismModels,null);
                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                {
                    var exitsTagItems = plusTagItems.Where(t => data.ProductSearch.TagItemId.Contains(t.TagItemId)).Distinct().ToList();
                }
                #region 分类过滤
                // The chain narrows data step by step: matching products, then their integer ids,
                // then the tag item ids of albums holding those products, then the tag items, then
                // distinct (TagId, TagName) pairs. Anonymous types compare by value, so Distinct
                // collapses repeated groups.
                var search_productmains = searchProducts.Where(expressionFilter.Compile()).ToHashSet();
                HashSet<int> ProductIntIds = search_productmains.Select(a => a.ProductIntId).ToHashSet();
                var cProductAlbums = productAlbums.Where(t => ProductIntIds.Contains(t.ProductIntId)).Select(t => t.TagItemId).Distinct().ToHashSet();
                var newTagItems = plusTagItems.Where(t => cProductAlbums.Contains(t.TagItemId));
                var plusTagGroups = newTagItems.Select(t => new { t.TagId, t.TagName }).Distinct();
                // WinSorce is the running display order, and each emitted group takes the next
                // number. With no category filter and all choice groups present, the order is
                // category 1, classification 2, gold type 3, weight 4, size 5, sub-category 6, and
                // tags from 7.
                int WinSorce = 0;
                // The category group appears only when the caller has not already filtered by
                // category. It is the only group marked IsRefresh=1.
                if (!data.ProductSearch.CategoryId.IsNotEmptyList())
                {
                    var CategoryIds = search_productmains.Select(a => a.CategoryId).Distinct().ToHashSet();
                    var ProductCategorys = CategoryModels.Where(t => CategoryIds.Contains(t.CategoryId)).Distinct();
                    List<SearchItem> sResult = new List<SearchItem>();
                    foreach (var item in ProductCategorys)
                    {
                        SearchItem search = new SearchItem() { Id = item.CategoryId, Name = item.CategoryName };
                        sResult.Add(search);
                    }
                    if (sResult.Count() > 0)
                    {
                        WinSorce = WinSorce + 1;
                        WinProductListConditionItems.Add(new ProductListConditionModel() { SelectdItems = sResult, SearchKey = EnumSearchKey.CategoryId, SearchType = "Selectd", Title = "品类", Sort=WinSorce, IsRefresh=1});
                    }
                }
                //金特色类别 (999 9999)
                //额外处理
                if (!data.ProductSearch.ClassificationId.IsNotEmptyList() 
                    || data.ProductSearch.ClassificationId.Contains(EnumGoldType.GoldTypeId999) 
                    || data.ProductSearch.ClassificationId.Contains(EnumGoldType.GoldTypeId9999)
                    || !data.ProductSearch.PriceMechanismIds.IsNotEmptyList() || 
                    (data.ProductSearch.HideKeys.IsNotEmptyList() && !data.ProductSearch.HideKeys.Contains(EnumSearchKey.ClassificationId))
                    )
                {
                    // This block runs when any of these holds: no classification filter, a filter
                    // that contains either the 999 or the 9999 gold type id, no price mechanism
                    // filter, or a non-empty hidden-key list that lacks ClassificationId. Only
                    // classifications that occur among the filtered products are offered.
                    var ClassificationIds = search_productmains.Select(a => a.ClassificationId).Distinct().ToHashSet();
                    var Classifications = ClassificationModels.Where(t => ClassificationIds.Contains(t.ClassificationId));
                    List<SearchItem> sResult = new List<SearchItem>();
                    foreach (var item in Classifications)
                    {
                        SearchItem search = new SearchItem() { Id = item.ClassificationId, Name = item.ClassificationName };
                        sResult.Add(search);
                    }
                    if (sResult.Count() > 0)
                    {
                        WinSorce = WinSorce + 1;
                        WinProductListConditionItems.Add(new ProductListConditionModel() { SelectdItems = sResult, SearchKey = EnumSearchKey.ClassificationId, SearchType = "Selectd", Title = "金特色", Sort= WinSorce});
                    }
                }
                // Gold types come from the filtered products. The group is skipped when the hidden
                // keys contain GoldTypeItemId.
                var GoldTypeIds = search_productmains.Select(a => a.GoldTypeId).Distinct().ToHashSet();
                var GoldTypes = GoldTypeModels.Where(t => GoldTypeIds.Contains(t.GoldTypeId)).Distinct();
                if (GoldTypes.IsNotEmptyList())
                {
                    //额外处理
                    if (!data.ProductSearch.HideKeys.IsNotEmptyList()
                        || (data.ProductSearch.HideKeys.IsNotEmptyList() && !data.ProductSearch.HideKeys.Contains(EnumSearchKey.GoldTypeItemId)))
                    {
                        List<SearchItem> sResult = new List<SearchItem>();
                        foreach (var item in GoldTypes)
                        {
                            // When the role flag is set, this one gold type is left out. If it was
                            // the only type, sResult stays empty and no group is added.
                            if (Four9ToThree9Mark && item.GoldTypeId == "93ba8aac-5f13-4d3c-8e41-448189de4f12")
                                continue;
                            SearchItem search = new SearchItem() { Id = item.GoldTypeId, Name = item.GoldTypeName };
                            sResult.Add(search);
                        }
                        if (sResult.Count() > 0)
                        {
                            WinSorce = WinSorce + 1;
                            WinProductListConditionItems.Add(new ProductListConditionModel() { SelectdItems = sResult, SearchKey = EnumSearchKey.GoldTypeItemId, SearchType = "Selectd", Title = "金成色", Sort=WinSorce});
                        }
                    }
                }
                //金重
                WinSorce = WinSorce + 1;
                // Weight and size are always added as range inputs. StartValue and EndVallue name
                // the request fields that the client fills, and both ranges are typed Double.
                WinProductListConditionItems.Add(new ProductListConditionModel()
                {
                    SearchKey = EnumSearchKey.GoldWeight,
                    SearchType = "Input",
                    Title = "金重",
                    Sort=WinSorce,
                    InputItems = new SearchValue() { StartValue = "GoldWeightStart", EndVallue = "GoldWeightEnd", InputType = "Double" }
                });

                WinSorce = WinSorce + 1;
                WinProductListConditionItems.Add(new ProductListConditionModel()
                {
                    SearchKey = "SizeStr",
                    SearchType = "Input",
                    Title = "尺寸",
                    Sort=WinSorce,
                    InputItems = new SearchValue() { StartValue = "SizeStrStart", EndVallue = "SizeStrEnd", InputType = "Double" }
                });

                //细分類
                var CategoryItemIds = search_productmains.Select(a => a.CategoryItemId).Distinct().ToHashSet();
                // Sub-category ids are matched against the same category model list, by
                // CategoryId.
                var CategoryItems = CategoryModels.Where(t => CategoryItemIds.Contains(t.CategoryId)).Distinct();
                if (CategoryItems.IsNotEmptyList())
                {
                    List<SearchItem> sResult = new List<SearchItem>();
                    foreach (var item in CategoryItems)
                    {
                        SearchItem search = new SearchItem() { Id = item.CategoryId, Name = item.CategoryName };
                        sResult.Add(search);
                    }
                    if (sResult.Count() > 0)
                    {
                        WinSorce = WinSorce + 1;
                        WinProductListConditionItems.Add(new ProductListConditionModel() { SelectdItems = sResult, SearchKey = EnumSearchKey.CategoryItemId, SearchType = "Selectd", Title = "分类", Sort=WinSorce });
                    }
                }
          
                foreach (var item in plusTagGroups)
                {
                    // For each tag group, the tag items are those in that group that occur in the
                    // filtered products' albums.
                    var alastTagItemTags = plusTagItems.Where(t=>cProductAlbums.Contains(t.TagItemId) && t.TagId == item.TagId).ToList();
                    List<SearchItem> sResult = new List<SearchItem>();
                    foreach (var item2 in alastTagItemTags)
                    {
                        SearchItem search = new SearchItem() { Id = item2.TagItemId, Name = item2.TagItemName };
                        sResult.Add(search);
                    }
                    // The counter advances before the empty check, so an empty tag group still
                    // uses up a Sort number and later groups skip one.
                    WinSorce = WinSorce + 1;
                    if (sResult.Count > 0)
                    {
                        WinProductListConditionItems.Add(new ProductListConditionModel() { SelectdItems = sResult, SearchKey = EnumSearchKey.TagItemId, SearchType = "Selectd", Title = item.TagName, Sort = WinSorce});
                    }
                }
                #endregion

                main.WinProductListConditionItems = WinProductListConditionItems;
                result.Data = main;
                if (hasCache)
                {
                    // Only cacheable requests are written, with a five-minute lifetime. Early
                    // returns and the catch path never reach this write.
                    redisCache.WriteCache(result, cacheKey, DateTime.Now.AddMinutes(Learun.Util.Extensions.ToInt(5)));
                }
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept. It is wrapped with the
                // request JSON and tagged with this method's name, and the partly built result is
                // still returned.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
    }
}
