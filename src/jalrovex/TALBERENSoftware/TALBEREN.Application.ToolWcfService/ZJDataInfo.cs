/*
 * Builds the filter panel for the product list: a set of filter groups (category, gold feature,
 * classification, gold purity, one per tag group, plus gold-weight and size range inputs) whose
 * options come only from products matching the current search. Optional filters, such as a special
 * type or a collector, are first resolved into product IDs. A Redis cache key is then built from
 * the single-valued filters, and a cached OK result is returned when one exists. Otherwise the
 * method filters the in-memory product set with a predicate built from the request and derives
 * each group from the matches. The product and album sets live in instance fields and are reloaded
 * when a shared Redis marker expires.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Loger;
using Learun.Util;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 选款系统-展架
    /// </summary>
    public partial class ZJDataInfo
    {
        #region 获取列表筛选条件模型
        /// <summary>
        /// 获取列表筛选条件模型
        /// </summary>
        /// <param name="data">查询条件</param>
        /// <returns></returns>
        public ResEntity<ResProductListConditionModel> GetProductConditionModelV2(ReqProductListCondition data, RequestHead<ClientEntity> Client = null)
        {
            // The response object is created up front; every early return, the normal path and the
            // catch block all fill in and return this same instance.
            ResEntity<ResProductListConditionModel> res = new ResEntity<ResProductListConditionModel>().Create();
            #region client 统一处理
            // A passed-in client replaces the instance's client, so later calls that take `client`
            // (user lookup, ZJCommonInfo, shop search settings) use the caller's identity.
            if (Client != null)
            {
                this.client = Client;
            }
            #endregion
            try
            {
                // The user's customer code is the base of the cache key, so each customer gets
                // separate cache entries.
                ClientEntity currUser = TjCommon.GetUser(client);
                #region 缓存处理
                string CacheMark = $"ToolWcfService_ZJDataInfo_GetProductListConditionModel_{currUser?.CustomerEnCode}";
                Utils.WriteLog($"{data.ToJson()},{CacheMark}");
                // Caching starts enabled and the checks below can only turn it off; once it is
                // false, later branches stop adding to the key.
                bool isCache = true; //是否使用缓存
                if (data?.ProductSearch == null)
                {
                    res.Code = EnumCode.NO;
                    res.Msg = "搜索参数不能为空！";
                    return res;
                }
                // A filter list with exactly one ID adds that ID to the key, and a list with
                // several IDs disables caching. For example, customer code C01 with
                // PriceMechanismIds [5] and CategoryId [2] gives the key suffix "_C01_5_2".
                if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() && isCache)
                {
                    if (data.ProductSearch.PriceMechanismIds.Count == 1 && isCache)
                    {
                        CacheMark += $"_{data.ProductSearch.PriceMechanismIds[0]}";
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                if (data.ProductSearch.CategoryId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryId.Count == 1 && isCache)
                    {
                        CacheMark += $"_{data.ProductSearch.CategoryId[0]}";
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                if (data.ProductSearch.ClassificationId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ClassificationId.Count == 1 && isCache)
                    {
                        CacheMark += $"_{data.ProductSearch.ClassificationId[0]}";
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                if (data.ProductSearch.CategoryItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryItemId.Count == 1 && isCache)
                    {
                        CacheMark += $"_{data.ProductSearch.CategoryItemId[0]}";
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.GoldTypeItemId.Count == 1 && isCache)
                    {
                        CacheMark += $"_{data.ProductSearch.GoldTypeItemId[0]}";
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                // Tag and product ID filters turn caching off whatever their count, so these
                // requests are always computed fresh.
                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                {
                    isCache = false;
                }
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    isCache = false;
                }
                // Any free-text search, non-zero gold weight bound or non-empty size bound also
                // turns caching off.
                if (data.ProductSearch.SearchString.IsNotEmpty() || data.ProductSearch.GoldWeightStart != 0 || data.ProductSearch.GoldWeightEnd != 0
                    || !data.ProductSearch.SizeStrStart.ToInt().IsEmpty() || !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty()
                    && isCache)
                {
                    isCache = false;
                }
                // The main stone mark only refines the key; it never disables caching.
                if (!data.ProductSearch.MainStoneMark.IsEmpty() && isCache)
                {
                    CacheMark += $"_{data.ProductSearch.MainStoneMark}";
                }
                // Only the first special type ID is used, both for the detail lookup and for the
                // cache key.
                if (data.ProductSearch.SpecialTypeId.IsNotEmptyList())
                {

                    var commonService = new ZJCommonInfo(client);
                    List<SpecialDetailsEntity> doc = null;
                    doc = commonService.GetSpecialDetails(new
                    {
                        SpecialTypeId = data.ProductSearch.SpecialTypeId.FirstOrDefault()
                    }.ToJson(), null).ToList();
                    // When the special type has no details, the method returns OK with an empty
                    // condition model and writes nothing to the cache.
                    if (!doc.IsNotEmptyList())
                    {
                        res.Data = new ResProductListConditionModel();
                        res.Code = EnumCode.OK;
                        res.Msg = "暂无数据";
                        return res;
                    }
                    // Any client-supplied ProductId list is replaced by the special detail
                    // DataIds, so the predicate built later keeps only those products.
                    data.ProductSearch.ProductId = doc?.Select(t => t.DataId)?.ToList();
                    if (isCache)
                    {
                        CacheMark += $"_{data.ProductSearch.SpecialTypeId[0]}";
                        isCache = true;
                    }
                }
                // Unlike the filters above, several ProductTopIds do not disable caching; only the
                // first one goes into the key.
                if (data.ProductSearch.ProductTopId.IsNotEmptyList() && isCache)
                {
                    CacheMark += $"_{data.ProductSearch.ProductTopId[0]}";
                    isCache = true;
                }
                if (data.ProductSearch.CollectorId.IsNotEmpty())
                {
                    List<CustomerCollectionEntity> ProductCustomerCollection = null;
                    // The collector's saved products are loaded. If a special type also set
                    // ProductId above, this list overwrites it.
                    ProductCustomerCollection = new StoreCustomerCollectionBLL().GetWcfPageList(new { CustomerId = data.ProductSearch.CollectorId }.ToJson(), null).ToList();
                    if (!ProductCustomerCollection.IsNotEmptyList())
                    {
                        res.Data = new ResProductListConditionModel();
                        res.Code = EnumCode.OK;
                        res.Msg = "暂无数据";
                        return res;
                    }
                    data.ProductSearch.ProductId = ProductCustomerCollection.Select(t => t.ProductId).ToList();
                    if (isCache)
                    {
                        // The collection size is part of the key, so adding or removing a saved
                        // product produces a different key and skips the stale entry.
                        CacheMark += $"_{data.ProductSearch.CollectorId}" + $"_{ProductCustomerCollection.Count()}";
                        isCache = true;
                    }
                }
                if (data.ProductSearch.HideKeys.IsNotEmptyList() && isCache)
                {
                    // Hide keys are joined in the order given, so the same keys in a different
                    // order produce a different cache entry.
                    CacheMark += $"_{string.Join(",", data.ProductSearch.HideKeys)}";
                }
                // CustomerId is set after the key is complete. The key already carries the
                // customer code.
                data.ProductSearch.CustomerId = currUser.CustomerId;
                if (isCache)
                {
                    // A cached entry is used only when its Code is OK; a missing or failed entry
                    // falls through to a full rebuild.
                    ResEntity<ResProductListConditionModel> resCache = redisCache.GetCache<ResEntity<ResProductListConditionModel>>(CacheMark);
                    if (resCache.IsNotEmpty() && resCache.Code == EnumCode.OK)
                    {
                        return resCache;

                    }
                }
                if (data.ProductSearch == null) {
                    res.Code = EnumCode.NO;
                    res.Msg = "搜索参数不能为空！";
                    return res;
                }
                // The customer's role setting for this channel decides whether the
                // purity-conversion flag is on for this request.
                var ResEntity = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole()
                {
                    ChannelId = "Four9ToThree9Mark"
                }, null);
               bool Four9ToThree9Mark = ResEntity.Data.ToBool();
               // The flag travels to the expression builder as 1 or 0 inside the search JSON. It
               // also hides the 9999 purity option further down.
               data.ProductSearch.Four9ToThree9Mark = Four9ToThree9Mark ? 1 : 0;//授权启用 0 禁用
                var result = new ResProductListConditionModel();
                List<ProductListConditionModel> productItmes = new List<ProductListConditionModel>();
                // Category, gold type and classification reference data are loaded fresh on every
                // call.
                IEnumerable<CategoryModel> categoryModels = dataService.GetCategoryModels().ToHashSet();
                IEnumerable<GoldTypeEntity> goldTypeEntities = dataService.GetGoldTypes().ToHashSet();
                IEnumerable<ClassificationModel> classificationEntity = dataService.GetClassificationModels();
                //查询类型缓存
                string CacheMark_GetSearchProductAlbums = "CacheMark_GetSearchProductAlbums";
                // The Redis entry is only a marker; its value is never read, only whether it
                // exists. When it expires after 35 minutes, or the instance's album set is empty,
                // the set is reloaded and the marker is written again.
                var currtime_GetSearchProductAlbums = redisCache.GetCache<string>(CacheMark_GetSearchProductAlbums);
                if (!productAlbums.IsNotEmptyList() || currtime_GetSearchProductAlbums.IsEmpty())
                {
                    productAlbums = dataService.GetSearchProductAlbums().ToHashSet();
                    redisCache.WriteCache(CacheMark_GetSearchProductAlbums, CacheMark_GetSearchProductAlbums, DateTime.Now.AddMinutes(35));
                }
                string CacheMark_GetSearchProductMain = "CacheMark_GetSearchProductMain"; ;
                var currtime_SearchProductMain = redisCache.GetCache<string>(CacheMark_GetSearchProductMain);
                // The product set is refreshed by the same rule as the album set, with its own
                // marker, so the two can be reloaded at different times.
                if (!searchProducts.IsNotEmptyList() || currtime_SearchProductMain.IsEmpty())
                {
                    searchProducts = dataService.GetSearchProductMain().ToHashSet();
                    redisCache.WriteCache(CacheMark_GetSearchProductMain, CacheMark_GetSearchProductMain, DateTime.Now.AddMinutes(35));
                }
                IEnumerable<PlusTagItems> tagItemsEntities = dataService.GetSearchBaseTags().ToHashSet();
                // Only shop search settings with CategoryId 3 take part in building the predicate.
                List<ShopSearchSetting> ShopSearchSetting = GetShopSearchSetting(client).Where(t => t.CategoryId == 3).ToList();
                Expression<Func<SearchProductMainModel, bool>> expressionFunc = LinqExtensions.True<SearchProductMainModel>();
                // The predicate starts from an always-true expression, and the builder adds a
                // condition for each active search field in the serialized request.
                ExpressionHelper.GetExpProductFunc(data.ProductSearch.ToJson(), ref expressionFunc,null,null, ShopSearchSetting);
                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                {
                    var list = tagItemsEntities.Where(t => data.ProductSearch.TagItemId.Contains(t.TagItemId)).Distinct().ToList();
                }
                // The predicate is compiled once and applied to the in-memory product set. Every
                // filter group below is derived from this subset, so an option appears only if
                // some matching product has it.
                HashSet<SearchProductMainModel>SearchProductMainModels = searchProducts.Where(expressionFunc.Compile()).ToHashSet();
                var ProductIntIds = SearchProductMainModels.Select(a => a.ProductIntId).ToHashSet();
                // Album rows link a product's integer ID to tag items, which gives the tag values
                // carried by the matching products.
                var _Rethis=productAlbums.Where(t => ProductIntIds.Contains(t.ProductIntId));//相册主表 叠加属性表格
                var cProductAlbums = _Rethis.Select(t => t.TagItemId).Distinct().ToHashSet();
                var tagItems =tagItemsEntities.Where(t => cProductAlbums.Contains(t.TagItemId));
                // Each distinct TagId/TagName pair becomes its own filter group later on.
                var tagItemGrops = tagItems.Select(t => new { t.TagId, t.TagName }).Distinct();
                // The running counter sets each group's Sort value in the order groups are added,
                // so skipped groups leave no gaps. For example, with category, gold purity and one
                // tag group present, Sorts are 1, 2 and 3, gold weight is 4 and size is 5.
                var colorSort = 0;
                // The category group is offered only when no category is selected yet, and it is
                // the only group marked IsRefresh = 1.
                if (!data.ProductSearch.CategoryId.IsNotEmptyList())
                {
                    var CategoryIds = SearchProductMainModels.Select(a => a.CategoryId).Distinct().ToHashSet();
                    var categorys = categoryModels.Where(t => CategoryIds.Contains(t.CategoryId)).Distinct();
                    List<SearchItem> categoryItems = new List<SearchItem>();
                    foreach (var item in categorys)
                    {
                        var searchItem = new SearchItem() { Id = item.CategoryId, Name = item.CategoryName };
                        categoryItems.Add(searchItem);
                    }
                    if (categoryItems.Count() > 0)
                    {
                        ++colorSort;
                        productItmes.Add(new ProductListConditionModel() { SelectdItems = categoryItems, SearchKey = EnumSearchKey.CategoryId, SearchType = "Selectd", Title = "品类", Sort = colorSort , IsRefresh = 1});
                    }
                }
                // The gold-feature group is shown if any of these holds: no classification is
                // selected, the selection includes the 999 or 9999 IDs, no price mechanism is
                // given, or hide keys exist but do not list ClassificationId. For example,
                // ClassificationId [999] with PriceMechanismIds [5] still shows it.
                if (!data.ProductSearch.ClassificationId.IsNotEmptyList() ||
                    data.ProductSearch.ClassificationId.Contains(EnumGoldType.GoldTypeId999) ||
                    data.ProductSearch.ClassificationId.Contains(EnumGoldType.GoldTypeId9999) ||
                    !data.ProductSearch.PriceMechanismIds.IsNotEmptyList() ||
                    ((data.ProductSearch.HideKeys.IsNotEmptyList()) && !data.ProductSearch.HideKeys.Contains(EnumSearchKey.ClassificationId)))
                {
                    var ClassificationIds = SearchProductMainModels.Select(a => a.ClassificationId).Distinct().ToHashSet();
                    var classifications = classificationEntity.Where(t => ClassificationIds.Contains(t.ClassificationId));
                    List<SearchItem> classificationItems = new List<SearchItem>();
                    foreach (var item in classifications)
                    {
                        var searchItem = new SearchItem() { Id = item.ClassificationId, Name = item.ClassificationName };
                        classificationItems.Add(searchItem);
                    }
                    if (classificationItems.Count() > 0)
                    {
                        ++colorSort;
                        productItmes.Add(new ProductListConditionModel() { SelectdItems = classificationItems, SearchKey = EnumSearchKey.ClassificationId, SearchType = "Selectd", Title = "金特色", Sort = colorSort });
                    }
                }
                var CategoryItemIds = SearchProductMainModels.Select(a => a.CategoryItemId).Distinct().ToHashSet();
                // Category item IDs are looked up against the same category models, matching on
                // CategoryId.
                var categoryItemIds = categoryModels.Where(t => CategoryItemIds.Contains(t.CategoryId)).Distinct();
                if (categoryItemIds.IsNotEmptyList())
                {
                    List<SearchItem> categorys = new List<SearchItem>();
                    foreach (var item in categoryItemIds)
                    {
                        var searchItem = new SearchItem() { Id = item.CategoryId, Name = item.CategoryName };
                        categorys.Add(searchItem);
                    }
                    if (categorys.Count() > 0)
                    {
                        ++colorSort;
                        productItmes.Add(new ProductListConditionModel() { SelectdItems = categorys, SearchKey = EnumSearchKey.CategoryItemId, SearchType = "Selectd", Title = "分类", Sort = colorSort });
                    }
                }
                var GoldTypeIds = SearchProductMainModels.Select(a => a.GoldTypeId).Distinct().ToHashSet();
                var goldTypeList = goldTypeEntities.Where(t => GoldTypeIds.Contains(t.GoldTypeId)).Distinct();
                if (goldTypeList.IsNotEmptyList())
                {
                    // The gold purity group is skipped only when the hide keys list
                    // GoldTypeItemId.
                    if (!data.ProductSearch.HideKeys.IsNotEmptyList() ||
                      ((data.ProductSearch.HideKeys.IsNotEmptyList()) && !data.ProductSearch.HideKeys.Contains(EnumSearchKey.GoldTypeItemId)))
                    {
                        List<SearchItem> categorys = new List<SearchItem>();
                        foreach (var item in goldTypeList)
                        {
                            // With the conversion flag on, the 9999 purity option is left out of
                            // the choices.
                            if (Four9ToThree9Mark && item.GoldTypeId == EnumGoldType.GoldTypeId9999)
                            {
                                continue;
                            }
                            var searchItem = new SearchItem() { Id = item.GoldTypeId, Name = item.GoldTypeName };
                            categorys.Add(searchItem);
                        }
                        if (categorys.Count() > 0)
                        {
                            ++colorSort;
                            productItmes.Add(new ProductListConditionModel() { SelectdItems = categorys, SearchKey = EnumSearchKey.GoldTypeItemId, SearchType = "Selectd", Title = "金成色", Sort = colorSort });
                        }
                    }
                }
                // Each tag group lists its items, drawn only from the tag items found on matching
                // products; each group is built from those items, so none is empty.
                foreach (var item in tagItemGrops)
                {
                    var tagItem = tagItems.Where(t => t.TagId == item.TagId).ToList();
                    List<SearchItem> categorys = new List<SearchItem>();
                    foreach (var selectItem in tagItem)
                    {
                        var searchItem = new SearchItem() { Id = selectItem.TagItemId, Name = selectItem.TagItemName };
                        categorys.Add(searchItem);
                    }
                    ++colorSort;
                    if (categorys.Count > 0)
                    {
                        productItmes.Add(new ProductListConditionModel() { SelectdItems = categorys, SearchKey = EnumSearchKey.TagItemId, SearchType = "Selectd", Title = item.TagName, Sort = colorSort });
                    }
                }
                var productItemsFound = new List<SearchItem> { };
                ++colorSort;
                // The two range inputs are always added last. StartValue and EndVallue give the
                // request field names that the client fills in.
                productItmes.Add(new ProductListConditionModel() { SearchKey = EnumSearchKey.GoldWeight, SearchType = "Input", Title = "金重", Sort = colorSort, InputItems = new SearchValue() { StartValue = "GoldWeightStart", EndVallue = "GoldWeightEnd", InputType = "Double" } });
                ++colorSort;
                productItmes.Add(new ProductListConditionModel() { SearchKey = "SizeStr", SearchType = "Input", Title = "尺寸", Sort = colorSort, InputItems = new SearchValue() { StartValue = "SizeStrStart", EndVallue = "SizeStrEnd", InputType = "Double" } });
                result.WinProductListConditionItems = productItmes;
                res.Data = result;
                // Only requests that kept caching enabled are stored, for five minutes, under the
                // key built at the start.
                if (isCache)
                {
                    redisCache.WriteCache(res, CacheMark, DateTime.Now.AddMinutes(5)); //5分钟
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The error keeps the original message and appends the request JSON, and it is
                // recorded under this method's name.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion
    }
}
