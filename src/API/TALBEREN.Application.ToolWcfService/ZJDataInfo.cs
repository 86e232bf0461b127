/*
 * Counts and lists products from an in-memory product catalog by building a LINQ predicate from
 * the request and applying it there. The two count methods share one flow. They set the shared
 * client from the request when one is given and stamp the caller's customer id. They then load
 * albums, tags and main products from dataService and let ExpressionHelper turn the search into a
 * predicate using the shop's category-3 search settings. Finally they add a tag filter and count
 * the matches. The list method instead filters the product set held in the searchProducts field,
 * refreshed under Redis marker keys, narrows it by topic or zone product ids, and pages the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        #region ProductListConditionNumsV2
        public ResEntity<ResProductListConditionNums> ProductListConditionNumsV2(ReqProductListCondition data, RequestHead<ClientEntity> Client = null)
        {
            var ret = new ResEntity<ResProductListConditionNums>().Create();
            if (Client != null)
            {
                // Replaces the shared client field, so GetUser and GetShopSearchSetting below act
                // for this caller; without an argument the client set by an earlier call stays in
                // use.
                client = Client;
            }

            DataCenter dataservice = new DataCenter();

            ResProductListConditionNums result = new ResProductListConditionNums();

            //获取客户信息
            var _user = Common.TjCommon.GetUser(client);
            // The customer id comes from the resolved user and overwrites whatever the request
            // carried; the migration flag is then written into ProductSearch as 1 or 0 before it
            // is serialized for the predicate builder.
            data.CustomerId = _user.CustomerId;

            //迁移条件
            var _condition = new SearchExpendModel()
            {
                Four9ToThree9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool()
            };
            //判断是否需要迁移
            data.ProductSearch.Four9ToThree9Mark = _condition.Four9ToThree9Mark ? 1 : 0;
           

            var albums = dataService.GetSearchProductAlbums().ToHashSet();
            var tags = dataService.GetSearchBaseTags();
            var dt = dataService.GetSearchProductMain().ToHashSet();
            // Only search settings with CategoryId 3 reach the predicate builder.
            var searchSettings = GetShopSearchSetting(client).Where(t => t.CategoryId == 3).ToList();

            var exp = LinqExtensions.True<SearchProductMainModel>();
            ExpressionHelper.GetExpProductFunc(data.ProductSearch.ToJson(),
                ref exp, null, null, searchSettings);

            List<PlusTagItems> tempTags = null;
            if (data.ProductSearch.TagItemId.IsNotEmptyList())
            {
                tempTags = tags.Where(t => data.ProductSearch.TagItemId.Contains(t.TagItemId)).Distinct().ToList();
                // Requested tag items are grouped by TagId. Within one tag a product matches if
                // its albums hold any chosen item, and the tag groups are ANDed. For example,
                // items A1 and A2 of tag A plus B1 of tag B keep products having (A1 or A2) and
                // B1. If no requested item matches a known tag, no tag filter is added.
                if (tempTags.IsNotEmptyList())
                {
                    var Texp = LinqExtensions.True<SearchProductMainModel>();
                    foreach (var item in tempTags.Select(p => p.TagId).Distinct().ToList())
                    {
                        var temp = tempTags.Where(p => p.TagId == item).ToList();
                        var itemIds = temp.Select(p => p.TagItemId).ToList();
                        // The set is declared inside the loop body, so each lambda added to Texp
                        // keeps the product ids of its own tag.
                        var tProductIntIds = albums.Where(t => itemIds.Contains(t.TagItemId)).Select(t => t.ProductIntId).ToHashSet();
                        Texp = Texp.And(a => tProductIntIds.Contains(a.ProductIntId));
                    }
                    exp = exp.And(Texp);
                }
            }
            
            // The predicate is compiled and run over the loaded set; only the number of matches is
            // returned.
            result.GoodsNums = dt.Where(exp.Compile()).Count();
            ret.Data = result;
            ret.Msg = "获取成功";

            return ret;
        }
        #endregion

        #region InlayProductListConditionNumsV2
        public ResEntity<ResProductListConditionNums> InlayProductListConditionNumsV2(ReqInlayProductListCondition data, RequestHead<ClientEntity> Client = null)
        {
            var ret = new ResEntity<ResProductListConditionNums>().Create();
            if (Client != null)
            {
                client = Client;
            }
            DataCenter dataservice = new DataCenter();

            ResProductListConditionNums result = new ResProductListConditionNums();


            //获取客户信息
            var _user = Common.TjCommon.GetUser(client);
            data.CustomerId = _user.CustomerId;

            #region 建立产品查询条件
            var albums = dataService.GetSearchProductAlbums().ToHashSet();
            var tags = dataService.GetSearchBaseTags();
            var dt = dataService.GetSearchProductMain().ToHashSet();
            var searchSettings = GetShopSearchSetting(client).Where(t => t.CategoryId == 3).ToList();

            var exp = LinqExtensions.True<SearchProductMainModel>();
            // Unlike ProductListConditionNumsV2, no JSON is passed and the inlay search object
            // goes as the last argument; no migration flag is set here.
            ExpressionHelper.GetExpProductFunc(null,
                ref exp, null, null, searchSettings, null, null, null, data.ProductSearch);
            List<PlusTagItems> tempTags = null;

            if (data.ProductSearch.TagItemId.IsNotEmptyList())
            {
                tempTags = tags.Where(t => data.ProductSearch.TagItemId.Contains(t.TagItemId)).Distinct().ToList();
                if (tempTags.IsNotEmptyList())
                {
                    var Texp = LinqExtensions.True<SearchProductMainModel>();
                    foreach (var item in tempTags.Select(p => p.TagId).Distinct().ToList())
                    {
                        var temp = tempTags.Where(p => p.TagId == item).ToList();
                        var itemIds = temp.Select(p => p.TagItemId).ToList();
                        var tProductIntIds = albums.Where(t => itemIds.Contains(t.TagItemId)).Select(t => t.ProductIntId).ToHashSet();
                        Texp = Texp.And(a => tProductIntIds.Contains(a.ProductIntId));
                    }
                    exp = exp.And(Texp);
                }
            }
            #endregion
            // As in the other count method, only the match count is returned.
            result.GoodsNums = dt.Where(exp.Compile()).Count();
            ret.Data = result;
            ret.Msg = "获取成功";

            return ret;
        }
        #endregion

        #region GetSearchProductMainModels
        public List<SearchProductMainModel> GetSearchProductMainModels(ProductSearch data, Pagination pagination = null, RequestHead<ClientEntity> Client = null)
        {
            string cacheMarkKey = "CacheMark_GetSearchProductMain";
            string isCache = redisCache.GetCache<string>(cacheMarkKey);
            // searchProducts is a field kept across calls; the absence of the 35-minute marker in
            // Redis marks it as stale.
            if (!searchProducts.IsNotEmptyList() || isCache.IsEmpty())
            {
                string resetCacheMarkKey = "ResetMarkKey_GetSearchProductMain";
                // The 1-minute reset marker limits reloads from dataService to one a minute among
                // callers sharing the cache, unless the field has never been loaded.
                if (searchProducts == null || redisCache.GetCache<string>(resetCacheMarkKey).IsEmpty())
                {
                    redisCache.WriteCache("1", resetCacheMarkKey, DateTime.Now.AddMinutes(1));
                    searchProducts = dataService.GetSearchProductMain().ToHashSet();
                }
                // The stale marker is renewed even when the reload was skipped, so the next
                // refresh attempt waits another 35 minutes.
                redisCache.WriteCache(cacheMarkKey, cacheMarkKey, DateTime.Now.AddMinutes(35));
            }

            //处理专题id
            if (data.CustomerSpecialMainId?.Count > 0)
            {
                //专题id只取出第一个
                var cr = new { CustomerSpecialMainId = data.CustomerSpecialMainId[0] };
                // Any ProductId in the request is replaced by the topic's product ids, even when
                // the topic has none.
                var specialProducts = new StoreCustomSpecialProductBLL().GetSpecialProductList(cr.ToJson()).ToList();
                data.ProductId = specialProducts.Select(n => n.DataId).ToList();
            }

            //处理专区
            if (data.SpecialTypeId.IsNotEmptyList())
            {
                var cr = new { SpecialTypeId = data.SpecialTypeId.FirstOrDefault() };
                // The zone's ids replace ProductId only when the zone has products, and since this
                // runs later, they override a topic list.
                var specialProducts = new ZJCommonInfo(Client).GetSpecialDetails(cr.ToJson()).ToList();
                if (specialProducts.IsNotEmptyList())
                {
                    data.ProductId = specialProducts?.Select(t => t.DataId).ToList();
                }
            }

            var exp = LinqExtensions.True<SearchProductMainModel>();
            ExpressionHelper.GetExpProductFunc(data.ToJson(),
                ref exp, null);

            // Filtering runs over the whole cached set before any paging.
            var result = searchProducts.Where(exp.Compile()).ToHashSet();
            if (pagination.IsNotEmpty())
            {
                // Example: page 3 with 20 rows skips 40; with 50 matches it takes 10, and with 40
                // matches it returns an empty list.
                int skipNums = pagination.page == 1 ? 0 : (pagination.page - 1) * pagination.rows;
                if (skipNums >= result.Count)
                {
                    return new List<SearchProductMainModel>();
                }
                int takeNums = (result.Count - skipNums) > pagination.rows ? pagination.rows : (result.Count - skipNums);

                return result.ToList().GetRange(skipNums, takeNums);
            }
            else
            {
                // Without pagination every match is returned.
                return result.ToList();
            }
        }
        #endregion
    }
}
