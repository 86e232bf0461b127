/*
 * Serves price-addition lists, customer search settings and the filter panel for a product list.
 * Each method can first replace the shared client field with the request head it is given, then
 * resolves the customer from it. Static price-addition rows are cached in webCache under one fixed
 * key. Customer-specific lists and filter models are cached in redisCache under keys that include
 * the customer id. Every method catches its exceptions and returns an empty list, false, or an
 * error-coded ResEntity instead of throwing, and GetProductConditionModel assembles several
 * dataService queries into ordered filter groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Util;
using TALBEREN.Application.ToolEntity;
using Learun.Cache.Base;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.DataBase.Repository;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// Returns every common price-addition row ordered by SortCode, optionally narrowed to the
        /// given PriceAddIds. The full list is what gets cached, and filtering happens after a
        /// cache hit or a fresh load. For example, a cached list of 10 rows with PriceAddIds
        /// ["a","b"] yields only the rows whose PriceAddId is "a" or "b". Null or empty PriceAddIds
        /// returns the whole list.
        /// </summary>
        public List<CommonPriceSonAddEntity> GetCommonPriceSonAdds(List<string> PriceAddIds = null, RequestHead<ClientEntity> Client = null)
        {
            List<CommonPriceSonAddEntity> entities = new List<CommonPriceSonAddEntity>();
            if (Client != null)
            {
                // client is a field of the class, so this assignment persists: a later call that
                // passes no request head works with the last one assigned.
                client = Client;
            }
            try
            {
                // The key has no customer or id part, so all callers share one cached list.
                string cacheKey = "ToolWcfService_ZJDataInfoV2_GetCommonPriceSons";
                bool isCache = true;

                if (isCache)
                {
                    List<CommonPriceSonAddEntity> entities_cache = webCache.GetCache<List<CommonPriceSonAddEntity>>(cacheKey);
                    if (entities_cache != null)
                    {
                        // Filtering on read keeps the cached copy complete, so one cache entry
                        // serves every combination of ids.
                        if (PriceAddIds.IsNotEmptyList())
                            return entities_cache.Where(t => PriceAddIds.Contains(t.PriceAddId)).ToList();
                        return entities_cache;
                    }
                }
                // The list is sorted before it is cached, so cache hits also come back in SortCode
                // order.
                entities = new StoreCommonPriceSonAddBLL().GetList("").OrderBy(t => t.SortCode).ToList();
                // An empty result is not written, so the next call queries the store again instead
                // of serving a cached empty list.
                if (entities.IsNotEmptyList() && isCache)
                {
                    // The entry expires ZJCommonInfo.StaticDataExpireTime minutes from now.
                    webCache.WriteCache(entities, cacheKey, DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime));
                }
                if (PriceAddIds.IsNotEmptyList())
                    return entities.Where(t => PriceAddIds.Contains(t.PriceAddId)).ToList();
            }
            catch (Exception e)
            {
                // Any failure, whether in the cache or the query, gives the caller an empty list.
                return new List<CommonPriceSonAddEntity>();
            }
            return entities;
        }

        /// <summary>
        /// Returns the client add-price rows for the calling customer. Whatever CustomerId the
        /// caller put in data is replaced by the one from the resolved user, and that value drives
        /// both the cache key and the query.
        /// </summary>
        public List<ClientAddPriceEntity> GetClientAddPrices(ReqPriceAddModel data, RequestHead<ClientEntity> Client = null)
        {
            List<ClientAddPriceEntity> entities = new List<ClientAddPriceEntity>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                data.CustomerId = user?.CustomerId;
                // If no user resolves or it has no customer id, an empty list is returned without
                // reading or writing the cache.
                if (data.CustomerId.IsEmpty())
                {
                    return new List<ClientAddPriceEntity>();
                }
                // The key is per customer only. On a hit, the cached list is returned whatever the
                // other fields of data hold.
                string cacheKey = "ToolWcfService_ZJDataInfoV2_GetClientAddPrices_:" + data.CustomerId;
                bool isCache = true;
                if (isCache)
                {
                    var r = redisCache.GetCache<List<ClientAddPriceEntity>>(cacheKey);
                    // IsNotEmptyList treats an empty cached list the same as a miss, so the store
                    // is queried again.
                    if (r.IsNotEmptyList())
                    {
                        return r;
                    }
                }
                // The whole request, including the substituted CustomerId, is serialized to JSON
                // as the query argument.
                entities = new StoreClientAddPriceBLL().GetList(data.ToJson()).ToList();
                if (entities.IsNotEmptyList() && isCache)
                {
                    redisCache.WriteCache(entities, cacheKey, DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime));
                }
            }
            catch (Exception e)
            {
                return new List<ClientAddPriceEntity>();
            }
            return entities;

        }
        /// <summary>
        /// Loads batch rows for the given client add-price ids. The ids are joined into one
        /// comma-separated value inside a JSON object, e.g. ["p1","p2"] becomes ClientAddPriceIds
        /// "p1,p2".
        /// </summary>
        public List<ClientAddPriceBatchEntity> GetClientAddPriceBatches(List<string> clientAddPriceIds, RequestHead<ClientEntity> Client = null)
        {
            List<ClientAddPriceBatchEntity> entities = new List<ClientAddPriceBatchEntity>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // The key reads client.Data.CustomerId directly rather than going through
                // TjCommon.GetUser, and holds no part of clientAddPriceIds. If client or its Data
                // is null, the catch returns an empty list.
                string cacheKey = "ToolWcfService_ZJDataInfoV2_GetClientAddPriceBatches_:" + client.Data.CustomerId;
                bool isCache = true;
                if (isCache)
                {
                    var r = redisCache.GetCache<List<ClientAddPriceBatchEntity>>(cacheKey);
                    if (r.IsNotEmptyList())
                    {
                        return r;
                    }
                }
                // string.Join throws on a null id list, which also lands in the catch and returns
                // an empty list.
                entities = new StoreClientAddPriceBatchBLL().GetList(new { ClientAddPriceIds = string.Join(",", clientAddPriceIds) }.ToJson()??"").ToList();
                if (entities.IsNotEmptyList() && isCache)
                {
                    redisCache.WriteCache(entities, cacheKey, DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime));
                }
            }
            catch (Exception e)
            {
                return new List<ClientAddPriceBatchEntity>();
            }
            return entities;


        }
        /// <summary>
        /// Returns the calling customer's shop search settings straight from dataService, with no
        /// caching. If no user resolves, customerId goes into the JSON as null.
        /// </summary>
        public List<ShopSearchSetting> GetShopSearchSetting(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                return dataService.GetShopSearchSetting(new { customerId = user?.CustomerId }.ToJson()).ToList();
            }
            catch (Exception e)
            {
                return new List<ShopSearchSetting>();
            }
        }

        /// <summary>
        /// Asks dataService whether the customer is in the group configuration for priceAddId. Any
        /// exception, including a null user, yields false.
        /// </summary>
        public bool GetGroupConfigUser(string priceAddId, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                return dataService.GetGroupConfigUser(user.CustomerId, priceAddId);
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the filter panel for a product list. It first decides whether the request may be
        /// cached, extending the key with each single selection, and then tries redis. On a miss it
        /// queries the data service and adds groups in order: category, classification, category
        /// item, gold type, one group per tag, and finally the weight and size range inputs. Each
        /// added group takes the next value of the sort counter.
        /// </summary>
        public ResEntity<ResProductListConditionModel> GetProductConditionModel(ReqProductListCondition data, RequestHead<ClientEntity> Client = null)
        {
            var resEntity = new ResEntity<ResProductListConditionModel>().Create();
            if (Client != null)
            {
                client = Client;
            }
            
            try
            {
                var user = TjCommon.GetUser(client);
                var cacheKey = "";
                bool isCache = true;
                cacheKey = "ToolWcfService_ZJDataInfoV2_GetProductListConditionModel_" + user?.CustomerId;
                // Logs the request and the base key before any selection is appended to it.
                Utils.WriteLog(data.ToJson()+","+ cacheKey);
               
                if (data.ProductSearch == null)
                {
                    isCache = true;
                }

                // In each of these four dimensions, exactly one selection appends its id to the
                // key while caching is still on. Two or more selections turn caching off, and
                // after that later dimensions append nothing. For example, CategoryId ["c1"] with
                // ClassificationId ["k1"] extends the key by "_c1_k1", while CategoryId
                // ["c1","c2"] disables caching.
                if (data.ProductSearch.CategoryId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryId.Count == 1&& isCache )
                    {
                           cacheKey += "_" + data.ProductSearch.CategoryId[0];
                        isCache = true;
                    }
                    else {
                        isCache = false;
                    }
                }
                if (data.ProductSearch.ClassificationId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ClassificationId.Count == 1 && isCache)
                    {
                        cacheKey += "_" + data.ProductSearch.ClassificationId[0];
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
                        cacheKey += "_" + data.ProductSearch.CategoryItemId[0];
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.GoldTypeItemId.Count == 1&& isCache)
                    {
                        cacheKey += "_" + data.ProductSearch.GoldTypeItemId[0];

                        isCache = true;
                    }
                    else {
                        isCache = false;
                    }
                }
                // Any tag or product selection disables caching, because these are not part of the
                // key.
                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                {
                    isCache = false;
                }
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    isCache = false;
                }
                // A search string, non-zero weight bounds or size bounds also turn caching off.
                if (!data.ProductSearch.SearchString.IsEmpty() || data.ProductSearch.GoldWeightStart != 0 || data.ProductSearch.GoldWeightEnd != 0 || !data.ProductSearch.SizeStrStart.ToInt().IsEmpty() || !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty()&& isCache)
                {
                    isCache = false;
                }
                // The resolved customer id overwrites the request's value before any dataService
                // query runs with ProductSearch.
                data.ProductSearch.CustomerId = user.CustomerId;
                // GoodsMark always ends the key; when it is empty the key ends with a bare "_".
                cacheKey += "_" + data.ProductSearch.GoodsMark;
                if (isCache)
                {
                    var r = redisCache.GetCache<ResEntity<ResProductListConditionModel>>(cacheKey);
                    // Only a cached response whose Code is Ok is returned; anything else falls
                    // through to a fresh build.
                    if (r.IsNotEmpty() && r.Code == EnumCode.Ok)
                    {
                        return r;
                    }
                }



                if (data.ProductSearch == null)
                {
                    resEntity.Code = EnumCode.Error;
                    resEntity.Msg = "搜索参数不能为空！";
                    return resEntity;
                }
                // Reads the customer's role mark for the "Four9ToThree9Mark" channel. It is passed
                // into the search as 1 or 0, and below it also hides the 9999 gold type.
                var is4_4a = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark"}).Data.ToBool();
                data.ProductSearch.Four9ToThree9Mark = is4_4a ? 1 : 0;
                ResProductListConditionModel model = new ResProductListConditionModel();
                List<ProductListConditionModel> models = new List<ProductListConditionModel>();
                //按条件标签获取
                List<TagItemEntity> tagItems = new List<TagItemEntity>();
                if (data.ProductSearch.TagItemId != null && data.ProductSearch.TagItemId.Count > 0)
                {
                    tagItems = dataService.GetTagItemList(data.ProductSearch.TagItemId).ToList();
                }
                List<GoldTypeEntity> goldTypes = dataService.GetGoldTypeList(data.ProductSearch).ToList();
                int sort = 0;

                #region 产品分类
                List<CategoryModel> categorys = new List<CategoryModel>();
                // The category group is offered only when no category is selected yet. It is the
                // only group that sets IsRefresh to 1.
                if (data.ProductSearch.CategoryId == null || data.ProductSearch.CategoryId.Count <= 0)
                {
                    categorys = dataService.GetCategoryList(data.ProductSearch).ToList();
                    var categories = new List<SearchItem>();
                    foreach (var item in categorys)
                    {
                        SearchItem si = new SearchItem
                        {
                            Id = item.CategoryId,
                            Name = item.CategoryName
                        };
                        categories.Add(si);
                    }
                    if (categories.ToList().Count() > 0)
                    {
                        sort++;
                        models.Add(new ProductListConditionModel
                        {
                            SelectdItems = categories,
                            SearchKey = EnumSearchKey.CategoryId,
                            SearchType = "Selectd",
                            Title = "品类",
                            Sort = sort,
                            IsRefresh = 1
                        });
                    }
                }


                #endregion

                #region 按品类获取
                // Category items are fetched here but added as a group only after the
                // classification group.
                var categoryItems = dataService.GetCategoryItemList(data.ProductSearch).ToList();
                #endregion

                #region 按标签获取
                List<PlusTagItems> tagItemsPlus = new List<PlusTagItems>();
                List<PlusTag> tagsPlus = new List<PlusTag>();
                // Tag groups are loaded only when ProductSearch is present and GoodsMark is empty;
                // otherwise both lists stay empty and no tag groups appear.
                if (!data.ProductSearch.IsEmpty() && data.ProductSearch.GoodsMark.IsEmpty())
                {
                    tagItemsPlus = dataService.GetTagItemList(data.ProductSearch).ToList();
                    tagsPlus = dataService.GetTagsList(data.ProductSearch).ToList();
                }

                #endregion

                #region 金特色
                List<ResClassification> classifications = new List<ResClassification>();
                // The classification list is queried when nothing is selected, or when exactly one
                // id is selected and it is one of three configured classification ids or the 999
                // or 9999 gold type id. Any other selection leaves the list empty, so no
                // classification group is added.
                if (data.ProductSearch.ClassificationId == null || data.ProductSearch.ClassificationId.Count <= 0)
                {
                    //查询不出具体的分类，查询哪些选项有这些产品
                    classifications = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(Config.GetValue("Classification18K")))
                {
                    classifications = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(Config.GetValue("Classification750ZS")))
                {
                    classifications = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(Config.GetValue("ClassificationLZ")))
                {
                    classifications = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(EnumGoldType.GoldTypeId999))
                {
                    classifications = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(EnumGoldType.GoldTypeId9999))
                {
                    classifications = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }

                var classificationItems = new List<SearchItem>();
                foreach (var item in classifications)
                {
                    SearchItem si = new SearchItem
                    {
                        Id = item.ClassificationId,
                        Name = item.ClassificationName
                    };
                    classificationItems.Add(si);
                }
                // Groups with no items are skipped and do not advance the sort counter.
                if (classificationItems.Count() > 0)
                {
                    sort++;
                    models.Add(new ProductListConditionModel
                    {
                        SelectdItems = classificationItems,
                        SearchKey = EnumSearchKey.ClassificationId,
                        SearchType = "Selectd",
                        Title = "金特色",
                        Sort = sort
                    });
                }
                #endregion

                var cateItems = new List<SearchItem>();

                foreach (var item in categoryItems)
                {
                    SearchItem si = new SearchItem
                    {
                        Id = item.CategoryId,
                        Name = item.CategoryName
                    };
                    cateItems.Add(si);
                }
                if (cateItems.Count() > 0)
                {
                    sort++;
                    models.Add(new ProductListConditionModel
                    {
                        SelectdItems = cateItems,
                        SearchKey = EnumSearchKey.CategoryItemId,
                        SearchType = "Selectd",
                        Title = "分类",
                        Sort = sort
                    });
                }
                #region 金成色

                var goldTypeItems = new List<SearchItem>();

                foreach (var item in goldTypes)
                {
                    // When the role mark is set, the 9999 gold type is left out of the choices.
                    if (is4_4a && item.GoldTypeId == EnumGoldType.GoldTypeId9999)
                    {
                        continue;
                    }
                    SearchItem si = new SearchItem
                    {
                        Id = item.GoldTypeId,
                        Name = item.GoldTypeName
                    };
                    goldTypeItems.Add(si);
                }
                if (goldTypeItems.Count() > 0)
                {
                    sort++;
                    models.Add(new ProductListConditionModel
                    {
                        SelectdItems = goldTypeItems,
                        SearchKey = EnumSearchKey.GoldTypeItemId,
                        SearchType = "Selectd",
                        Title = "金成色",
                        Sort = sort
                    });
                }

                #endregion

                #region 标签


                // Each tag becomes its own group, titled with the tag name and holding the items
                // whose TagId matches. The counter advances for every tag, even one with no items,
                // so Sort values can skip. For example, with sort at 3 and tags A (2 items), B (0)
                // and C (1), A gets 4, B is dropped and C gets 6.
                foreach (var item in tagsPlus)
                {
                    var tagItem = tagItemsPlus.Where(y => y.TagId == item.TagId).ToList();
                    var tagItems2 = new List<SearchItem>();

                    foreach (var ti in tagItem)
                    {
                        SearchItem si = new SearchItem
                        {
                            Id = ti.TagItemId,
                            Name = ti.TagItemName
                        };
                        tagItems2.Add(si);
                    }
                    sort++;
                    if (tagItems2.Count > 0)
                    {
                        models.Add(new ProductListConditionModel
                        {
                            SelectdItems = tagItems2,
                            SearchKey = EnumSearchKey.TagItemId,
                            SearchType = "Selectd",
                            Title = item.TagName,
                            Sort = sort
                        });
                    }


                }


                #endregion

                #region 金策
                var chengSe = new List<SearchItem>();
                // The weight and size range inputs are always appended last, so every built
                // response has at least these two groups. StartValue and EndVallue name the
                // request fields, such as GoldWeightStart and GoldWeightEnd, that the client fills
                // in.
                sort++;
                models.Add(new ProductListConditionModel
                {
                    SearchKey = EnumSearchKey.GoldWeight,
                    SearchType = "Input",
                    Title = "金重",
                    Sort = sort,
                    InputItems = new SearchValue { StartValue = "GoldWeightStart", EndVallue = "GoldWeightEnd", InputType = "Double" }
                });
                sort++;
                models.Add(new ProductListConditionModel
                {
                    SearchKey = "SizeStr",
                    SearchType = "Input",
                    Title = "尺寸",
                    Sort = sort,
                    InputItems = new SearchValue { StartValue = "SizeStrStart", EndVallue = "SizeStrEnd", InputType = "Double" }
                });
                #endregion
                model.WinProductListConditionItems = models;
                resEntity.Data = model;
                // A built response is cached for five minutes, even when the only groups are the
                // two range inputs.
                if (isCache)
                {
                    redisCache.WriteCache(resEntity, cacheKey, DateTime.Now.AddMinutes(5.ToInt()));
                }


            }
            catch (Exception e)
            {
                // On failure the response carries the error message, the request JSON and this
                // method's name, instead of throwing.
                resEntity.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return resEntity;
        }
    }
}
