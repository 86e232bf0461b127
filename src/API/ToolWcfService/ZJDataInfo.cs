/*
 * Serves pricing add-ons, shop search settings and product filter options for the calling client,
 * with several results cached. Each method first copies any passed RequestHead into the shared
 * client field, which TjCommon.GetUser and the cache keys then read, so that assignment has to
 * come before the rest of the body. Cached readers look up a key, return a hit, and otherwise load
 * from a BLL or dataService and write the result back only when it is non-empty. Exceptions are
 * caught in every method and turned into an empty list, false, or an error on the response object.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 获取平台价格加点明细
        /// </summary>
        /// <returns></returns>
        public List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceSonAddEntity> GetCommonPriceSonAdds(List<string> PriceAddIds = null, RequestHead<ClientEntity> Client = null)
        {
            // Stays the empty list if loading yields nothing; it is returned unchanged at the end
            // when no id filter applies.
            List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceSonAddEntity> result = new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceSonAddEntity>();
            // Overwrites the shared client field only when a caller supplies one; otherwise the
            // value set by an earlier call is kept.
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // The key is a fixed string with no customer or id part, so all callers share one
                // cached copy of the full list, and filtering by PriceAddIds happens after the
                // read.
                string itemCacheKey = "ToolWcfService_ZJDataInfo_GetCommonPriceSons";
                bool isCache = true;
                if (isCache)
                {
                    // This lookup goes through webCache, while the other cached methods here use
                    // redisCache.
                    List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceSonAddEntity> cacheResult = webCache.GetCache<List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceSonAddEntity>>(itemCacheKey);
                    if (cacheResult != null)
                    {
                        // When ids are given, only entries whose PriceAddId is in the list are
                        // returned; e.g. ids ["a"] over cached entries a, b, c yields only a. With
                        // no ids the whole cached list comes back.
                        if (PriceAddIds.IsNotEmptyList())
                        {
                            return cacheResult.Where(t => PriceAddIds.Contains(t.PriceAddId)).ToList();
                        }
                        return cacheResult;
                    }
                }
                // Loads every row (empty query string) and orders it by SortCode, so cached and
                // returned lists keep that order.
                result = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreCommonPriceSonAddBLL().GetList("").OrderBy(t => t.SortCode).ToList();

                // An empty load is not cached, so the next call queries the BLL again instead of
                // serving an empty list.
                if (result.IsNotEmptyList() && isCache)
                {
                    // Expiry is the current time plus ZJCommonInfo.StaticDataExpireTime minutes.
                    webCache.WriteCache<List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceSonAddEntity>>(result, itemCacheKey, DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime));
                }

                // The same id filter is applied to freshly loaded data so a cache miss and a cache
                // hit give the same answer.
                if (PriceAddIds.IsNotEmptyList())
                {
                    return result.Where(t => PriceAddIds.Contains(t.PriceAddId)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the cache or loading yields an empty list, so callers
                // cannot tell an error from no data.
                return new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.CommonPriceSonAddEntity>();
            }
            return result;
        }

        /// <summary>
        /// 获取店铺加点
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity> GetClientAddPrices(ReqPriceAddModel data, RequestHead<ClientEntity> Client = null)
        {
            List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity> result = new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // Without a CustomerId nothing is looked up or cached and an empty list is
                // returned.
                if (data.CustomerId.IsEmpty())
                {
                    return new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity>();
                }
                // The key holds only the CustomerId, e.g. customer "c1" gives
                // "ToolWcfService_ZJDataInfo_GetClientAddPrices_:c1"; the rest of data is not part
                // of it.
                string itemCacheKey = "ToolWcfService_ZJDataInfo_GetClientAddPrices_:" + data.CustomerId;
                bool isCache = true;
                if (isCache)
                {
                    List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity> cacheResult = redisCache.GetCache<List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity>>(itemCacheKey);
                    // Unlike GetCommonPriceSonAdds, a cached empty list counts as a miss here and
                    // triggers a reload.
                    if (cacheResult.IsNotEmptyList())
                    {
                        return cacheResult;
                    }
                }
                // The whole request model is serialized to JSON and passed as the BLL query.
                result = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreClientAddPriceBLL().GetList(data.ToJson()).ToList();
                if (result.IsNotEmptyList() && isCache)
                {
                    redisCache.WriteCache<List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity>>(result, itemCacheKey, DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a null data argument, end in an empty list.
                return new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity>();
            }
            return result;
        }
        /// <summary>
        /// 获取分段加点出价规则集合
        /// </summary>
        /// <param name="clientAddPriceIds">加点Id</param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceBatchEntity> GetClientAddPriceBatches(List<string> clientAddPriceIds, RequestHead<ClientEntity> Client = null)
        {
            List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceBatchEntity> result = new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceBatchEntity>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // The key uses the CustomerId from the shared client field, not the requested ids;
                // a null client or client.Data makes this throw and the catch returns an empty
                // list.
                string itemCacheKey = "ToolWcfService_ZJDataInfo_GetClientAddPriceBatches_:" + client.Data.CustomerId;
                bool isCache = true;
                if (isCache)
                {
                    List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceBatchEntity> cacheResult = redisCache.GetCache<List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceBatchEntity>>(itemCacheKey);
                    if (cacheResult.IsNotEmptyList())
                    {
                        return cacheResult;
                    }
                }
                // The ids are joined into one comma string inside a JSON object, e.g. ["x","y"]
                // becomes {"ids":"x,y"}; a null id list makes string.Join throw, which ends in the
                // empty-list catch.
                result = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreClientAddPriceBatchBLL().GetList(new { ids = string.Join(",", clientAddPriceIds) }.ToJson() ?? "").ToList();
                if (result.IsNotEmptyList() && isCache)
                {
                    redisCache.WriteCache<List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceBatchEntity>>(result, itemCacheKey, DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime));
                }

            }
            catch (Exception ex)
            {
                // Failures give an empty list rather than propagating.
                return new List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceBatchEntity>();
            }
            return result;
        }
        /// <summary>
        /// 获取店铺商品搜索项的设置
        /// </summary>
        /// <param name="Client"></param>        
        /// <returns></returns>
        public List<ShopSearchSetting> GetShopSearchSetting(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // The user is resolved from the shared client field set just above.
                var user = TjCommon.GetUser(client);
                // A null user still produces a query, with a null CustomerId in the JSON.
                return dataService.GetShopSearchSetting(new { CustomerId = user?.CustomerId }.ToJson()).ToList();
            }
            catch (Exception ex)
            {
                // Any exception yields an empty settings list.
                return new List<ShopSearchSetting>();
            }
        }

        /// <summary>
        /// Asks dataService whether the current user's CustomerId is configured for the given
        /// priceAddId; user.CustomerId is read without a null check, so a missing user throws and
        /// the catch answers false.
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
            catch (Exception ex)
            {
                return false;
            }
        }



        /// <summary>
        /// 商品查询条件
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionModel> GetProductConditionModel(ReqProductListCondition data, RequestHead<ClientEntity> Client = null)
        {
            // Created up front so both the success path and the catch block fill and return the
            // same object.
            ResEntity<ResProductListConditionModel> result = new ResEntity<ResProductListConditionModel>().Create();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // User lookup depends on client having been set by this call or an earlier one.
                var user = TjCommon.GetUser(client);
                //itemCacheKey是代表调用的方法，如果这个方法有数据隔离，需要加上具体的参数
                string itemCacheKey = "";
                // Starts true; each filter below can turn it off, and once off it stays off
                // because every branch that sets it true also requires it to be true already.
                bool isCache = true;
                // Base key is method name, CustomerId and a GoodsMark flag, e.g. customer "u" with
                // no GoodsMark gives "..._GetProductListConditionModel_u_0".
                itemCacheKey = "ToolWcfService_ZJDataInfo_GetProductListConditionModel_" + user?.CustomerId + "_" + ((data.ProductSearch == null || data.ProductSearch.GoodsMark.IsEmpty()) ? "0" : "1");
                // Logs the full request and the computed base key before any filtering.
                Utils.WriteLog(data.ToJson() + "," + itemCacheKey);
                if (data.ProductSearch == null)
                {
                    isCache = true;
                }
                // Each single-valued filter is appended to the key, while a multi-valued one
                // disables caching; e.g. CategoryId ["c1"] and ClassificationId ["k1"] give
                // "..._u_0_c1_k1", but CategoryId ["c1","c2"] turns caching off and no later ids
                // are appended.
                if (data.ProductSearch.CategoryId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryId.Count == 1 && isCache)
                    {
                        itemCacheKey = itemCacheKey + "_" + data.ProductSearch.CategoryId[0];
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                if (data.ProductSearch.ClassificationId.IsNotEmptyList())
                {
                    if ((data.ProductSearch.ClassificationId.Count == 1) && isCache)
                    {
                        itemCacheKey = itemCacheKey + "_" + data.ProductSearch.ClassificationId[0];
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                if (data.ProductSearch.CategoryItemId.IsNotEmptyList())
                {
                    if ((data.ProductSearch.CategoryItemId.Count == 1) && isCache)
                    {
                        itemCacheKey = itemCacheKey + "_" + data.ProductSearch.CategoryItemId[0];
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())
                {
                    if ((data.ProductSearch.GoldTypeItemId.Count == 1) && isCache)
                    {
                        itemCacheKey = itemCacheKey + "_" + data.ProductSearch.GoldTypeItemId[0];
                        isCache = true;
                    }
                    else
                    {
                        isCache = false;
                    }
                }
                // Any tag filter disables caching, whatever its count.
                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                {
                    isCache = false;
                }
                // Any explicit product id list disables caching.
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    isCache = false;
                }
                // Free text or a non-zero gold weight bound always disables caching; the size
                // bounds are only checked while caching is still on, since the last clause is
                // ANDed with isCache.
                if (!data.ProductSearch.SearchString.IsEmpty() || data.ProductSearch.GoldWeightStart != 0 || (data.ProductSearch.GoldWeightEnd != 0) || ((!data.ProductSearch.SizeStrStart.ToInt().IsEmpty() || !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty()) && isCache))
                {
                    isCache = false;
                }

                // CustomerId is written into the search model after the key is built, so the
                // downstream dataService queries are scoped to the user.
                data.ProductSearch.CustomerId = user.CustomerId;

                if (isCache)
                {
                    ResEntity<ResProductListConditionModel> cacheResult = redisCache.GetCache<ResEntity<ResProductListConditionModel>>(itemCacheKey);
                    // A cached entry is used only if its Code equals EnumCode.查询数据完成; anything
                    // else falls through to a fresh build.
                    if (cacheResult.IsNotEmpty() && cacheResult.Code == EnumCode.查询数据完成)
                    {
                        return cacheResult;
                    }
                }
                if (data.ProductSearch == null)
                {
                    result.Code = EnumCode.无效的参数;
                    result.Msg = "搜索参数不能为空！";
                    return result;
                }
                //是否是四九转三九赋值
                bool Four9ToThree9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                // Passed to the dataService queries as 1 or 0, and also used below to hide the
                // 9999 gold type.
                data.ProductSearch.Four9ToThree9Mark = Four9ToThree9Mark ? 1 : 0;
                ResProductListConditionModel resultData = new ResProductListConditionModel();
                List<ProductListConditionModel> list = new List<ProductListConditionModel>();
                List<TagItemEntity> tagItemList = new List<TagItemEntity>();

                if (data.ProductSearch.TagItemId != null && data.ProductSearch.TagItemId.Count > 0)
                {
                    tagItemList = dataService.GetTagItemList(data.ProductSearch.TagItemId).ToList();
                }

                // Gold types are loaded for every request, unlike categories and classifications,
                // which depend on the current selection.
                var goldTypeList = dataService.GetGoldTypeList(data.ProductSearch);
                // Running counter that gives each added condition group its Sort position; it only
                // grows, so groups appear in the order they are added.
                int num = 0;
                List<CategoryModel> categoryList = new List<CategoryModel>();
                // The 品类 group is offered only when no category is selected yet, so choosing a
                // category removes it from later responses.
                if (data.ProductSearch.CategoryId == null || data.ProductSearch.CategoryId.Count <= 0)
                {
                    categoryList = dataService.GetCategoryList(data.ProductSearch).ToList();
                    List<SearchItem> categoryItem = new List<SearchItem>();

                    foreach (var item in categoryList)
                    {
                        SearchItem searchItem = new SearchItem()
                        {
                            Id = item.CategoryId,
                            Name = item.CategoryName
                        };
                        categoryItem.Add(searchItem);
                    }
                    // A group is added only if it has at least one option; this one alone carries
                    // IsRefresh = 1.
                    if (categoryItem.Count() > 0)
                    {
                        num++;
                        list.Add(new ProductListConditionModel()
                        {
                            SelectdItems = categoryItem,
                            SearchKey = EnumSearchKey.CategoryId,
                            SearchType = "Selectd",
                            Title = "品类",
                            Sort = num,
                            IsRefresh = 1
                        });
                    }
                }
                //获取分类集合（根据品类，金特色，金通knID）
                var categoryItemList = dataService.GetCategoryItemList(data.ProductSearch).ToList();
                List<PlusTagItems> tagItemsList = new List<PlusTagItems>();
                List<PlusTag> kntList = new List<PlusTag>();
                // Tag groups are loaded only when GoodsMark is empty; otherwise both lists stay
                // empty and no tag groups are produced.
                if (!data.ProductSearch.IsEmpty() && data.ProductSearch.GoodsMark.IsEmpty())
                {
                    tagItemsList = dataService.GetTagItemList(data.ProductSearch).ToList();
                    kntList = dataService.GetTagsList(data.ProductSearch).ToList();
                }
                List<ResClassification> classificationList = new List<ResClassification>();
                // Classifications are listed when none is selected, or when exactly one is
                // selected and it matches one of the five listed ids (three config values, 999 or
                // 9999); any other selection leaves the list empty and the 金特色 group is skipped.
                if (data.ProductSearch.ClassificationId == null || data.ProductSearch.ClassificationId.Count <= 0)
                {
                    classificationList = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(Config.GetValue("Classification18K")))
                {
                    classificationList = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(Config.GetValue("Classification750ZS")))
                {
                    classificationList = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(Config.GetValue("ClassificationLZ")))
                {
                    classificationList = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(EnumGoldType.GoldTypeId999))
                {
                    classificationList = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }
                else if (data.ProductSearch.ClassificationId.Count == 1 && data.ProductSearch.ClassificationId.Contains(EnumGoldType.GoldTypeId9999))
                {
                    classificationList = dataService.GetResClassificationList(data.ProductSearch).ToList();
                }

                List<SearchItem> classificationSearchItem = new List<SearchItem>();
                // Maps each classification to an id/name option for the 金特色 group.
                foreach (var item in classificationList)
                {
                    SearchItem searchItem = new SearchItem()
                    {
                        Id = item.ClassificationId,
                        Name = item.ClassificationName
                    };
                    classificationSearchItem.Add(searchItem);
                }
                if (classificationSearchItem.Count() > 0)
                {
                    num++;
                    list.Add(new ProductListConditionModel()
                    {
                        SelectdItems = classificationSearchItem,
                        SearchKey = EnumSearchKey.ClassificationId,
                        SearchType = "Selectd",
                        Title = "金特色",
                        Sort = num
                    });
                }
                //分类
                List<SearchItem> categoryItemSearchItem = new List<SearchItem>();
                // Category items come from the query made earlier and become the 分类 group when
                // non-empty.
                foreach (var item in categoryItemList)
                {
                    SearchItem searchItem = new SearchItem()
                    {
                        Id = item.CategoryId,
                        Name = item.CategoryName
                    };
                    categoryItemSearchItem.Add(searchItem);
                }
                if (categoryItemSearchItem.Count() > 0)
                {
                    num++;
                    list.Add(new ProductListConditionModel()
                    {
                        SelectdItems = categoryItemSearchItem,
                        SearchKey = EnumSearchKey.CategoryItemId,
                        SearchType = "Selectd",
                        Title = "分类",
                        Sort = num
                    });
                }

                //金条成色
                List<SearchItem> SearchItem1 = new List<SearchItem>();
                // Builds the 金成色 options from every gold type returned.
                foreach (var item in goldTypeList)
                {
                    // When the four-nines-to-three-nines flag is on, the 9999 gold type is left
                    // out of the options.
                    if (Four9ToThree9Mark && item.GoldTypeId == EnumGoldType.GoldTypeId9999)
                    {
                        continue;
                    }
                    SearchItem searchItem = new SearchItem()
                    {
                        Id = item.GoldTypeId,
                        Name = item.GoldTypeName
                    };
                    SearchItem1.Add(searchItem);
                }
                if (SearchItem1.Count() > 0)
                {
                    num++;
                    list.Add(new ProductListConditionModel()
                    {
                        SelectdItems = SearchItem1,
                        SearchKey = EnumSearchKey.GoldTypeItemId,
                        SearchType = "Selectd",
                        Title = "金成色",
                        Sort = num
                    });
                }
                // One group per tag, holding only that tag's items matched by TagId.
                foreach (var item in kntList)
                {
                    var zftagItemList = tagItemsList.Where(y => y.TagId == item.TagId).ToList();
                    List<SearchItem> SearchItemTypeId = new List<SearchItem>();
                    foreach (var one in zftagItemList)
                    {
                        SearchItem searchItem = new SearchItem()
                        {
                            Id = one.TagItemId,
                            Name = one.TagItemName
                        };
                        SearchItemTypeId.Add(searchItem);
                    }
                    // The counter advances even when a tag has no items and no group is added, so
                    // Sort values can skip; e.g. two tags where the first is empty give the second
                    // Sort one higher than it would otherwise be.
                    num++;
                    if (SearchItemTypeId.Count > 0)
                    {
                        list.Add(new ProductListConditionModel()
                        {
                            SelectdItems = SearchItemTypeId,
                            SearchKey = EnumSearchKey.TagItemId,
                            SearchType = "Selectd",//Selectd/Input/Select
                            Title = item.TagName,
                            Sort = num
                        });
                    }
                }
                List<SearchItem> kuCunList = new List<SearchItem>();
                //金重输入型
                num++;
                // Input groups are always appended after the option groups, so gold weight and
                // size get the two highest Sort values.
                list.Add(new ProductListConditionModel()
                {
                    SearchKey = EnumSearchKey.GoldWeight,
                    SearchType = "Input",
                    Title = "金重",
                    Sort = num,
                    InputItems = new SearchValue()
                    {
                        StartValue = "GoldWeightStart",
                        EndVallue = "GoldWeightEnd",
                        InputType = "Double"
                    }
                });
                //尺寸输入型
                num++;
                // StartValue and EndVallue name the request fields the client fills, here
                // SizeStrStart and SizeStrEnd, matching the fields checked when deciding on
                // caching.
                list.Add(new ProductListConditionModel()
                {
                    SearchKey = "SizeStr",
                    SearchType = "Input",
                    Title = "尺寸",
                    Sort = num,
                    InputItems = new SearchValue()
                    {
                        StartValue = "SizeStrStart",
                        EndVallue = "SizeStrEnd",
                        InputType = "Double"
                    }
                });
                resultData.WinProductListConditionItems = list;
                result.Data = resultData;
                // Only requests that kept isCache true are stored, under the key built from their
                // single-valued filters.
                if (isCache)
                {
                    // This response expires after 5 minutes, not the StaticDataExpireTime used by
                    // the other cached methods.
                    redisCache.WriteCache<ResEntity<ResProductListConditionModel>>(result, itemCacheKey, DateTime.Now.AddMinutes(5.ToInt()));
                }
            }
            catch (Exception ex)
            {
                // The error carries the original message plus the request JSON, tagged with this
                // method's name via reflection; the partly filled result is then returned.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Reached after success or after the catch has recorded the error on result.
            return result;
        }


    }
}
