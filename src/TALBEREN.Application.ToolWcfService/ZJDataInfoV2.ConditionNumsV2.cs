/*
 * Counts and lists search products for the product-list and inlay pages. Each entry point loads
 * product, tag-album and price-mechanism data from dataService. It builds a predicate with
 * ExpressionHelper.GetV2ExpProductFunc, may AND a tag filter onto it, and runs the compiled
 * predicate over in-memory data. The methods share the instance fields client, searchProducts and
 * productAlbums. A passed Client replaces client, the inlay counter overwrites searchProducts and
 * productAlbums, and GetSearchProductMainModels reads searchProducts and reloads it under two
 * Redis marks.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
	/// <summary>
	/// 智碧搜数据
	/// </summary>
	public partial class ZJDataInfoV2
	{
		/// <summary>
		/// 获取商品Gwi数量
		/// </summary>
		/// <param name="Client"></param>
		/// <param name="data">入参</param>
		/// <returns></returns>
		public ResEntity<ResProductListConditionNums> ProductListConditionNumsV2(ReqProductListCondition data, RequestHead<ClientEntity> Client = null)
		{
			ResEntity<ResProductListConditionNums> res = new ResEntity<ResProductListConditionNums>().Create();
			// A supplied Client replaces the shared client field, so later calls on this instance
			// that pass no Client reuse it.
			if (Client != null)
			{ client = Client; }
			var xres = new ResProductListConditionNums();

			var user = TjCommon.GetUser(client);
			// The customer id comes from the resolved user and overwrites whatever the caller
			// sent.
			data.CustomerId = user.CustomerId;

			SearchExpendModel searchExpendModel = new SearchExpendModel();
			// The customer's Four9ToThree9Mark role flag is copied into the search as 1 or 0, so
			// the predicate builder can read it from the serialized ProductSearch.
			searchExpendModel.Four9ToThree9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
			data.ProductSearch.Four9ToThree9Mark = searchExpendModel.Four9ToThree9Mark ? 1 : 0;
			var ProductAlbums = dataService.GetSearchProductAlbums();
			var SearchBaseTags = dataService.GetSearchBaseTags();
			var searchProducts = dataService.GetSearchProductMain();
			var allPriceMechanism = dataService.GetAllPriceMechanismDetails(data?.CustomerId);
			Expression<Func<SearchProductMainModel, bool>> productWhere = LinqExtensions.True<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.SearchProductMainModel>();
			// Filter conditions reach the builder as ProductSearch JSON, and allPriceMechanism
			// carries the customer's price rules to it.
			ExpressionHelper.GetV2ExpProductFunc(data.ProductSearch.ToJson(), ref productWhere, null, null, allPriceMechanism);
			//寻找标签
			List<PlusTagItems> tagItemsList = null;
			if (data.ProductSearch.TagItemId.IsNotEmptyList())
			{
				//标签
				tagItemsList = SearchBaseTags.Where(t => data.ProductSearch.TagItemId.Contains(t.TagItemId)).Distinct().ToList();

				if (tagItemsList.IsNotEmptyList())
				{
					Expression<Func<SearchProductMainModel, bool>> tagWhere = LinqExtensions.True<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.SearchProductMainModel>();
					// Tag items are grouped by TagId. Within a group, a product passes if it is in
					// the album of any selected item, and the groups are ANDed together. Example:
					// items 1 and 2 of tag A and item 5 of tag B keep products found in album 1 or
					// 2 and also in album 5.
					foreach (var item in tagItemsList.Select(p => p.TagId).Distinct().ToList())
					{
						var tagItems = tagItemsList.Where(p => p.TagId == item).ToList();
						var itemIds = tagItems.Select(p => p.TagItemId).ToList();
						// Each group's product ids go into their own HashSet, so the closure built
						// for that group keeps its own set.
						HashSet<int> tProductIntIds = ProductAlbums.Where(t => itemIds.Contains(t.TagItemId)).Select(t => t.ProductIntId).ToHashSet();
						tagWhere = tagWhere.And(a => tProductIntIds.Contains(a.ProductIntId));

					}
					productWhere = productWhere.And(tagWhere);
				}
			}

			// The predicate is compiled and run over the in-memory product set, and only the count
			// is returned.
			xres.GoodsNums = searchProducts.Where(productWhere.Compile()).Count();

			res.Data = xres;
			res.Msg = "获取成功";
			return res;
		}

		/// <summary>
		/// 获取镶嵌页面商品数量
		/// </summary>
		/// <param name="Client"></param>
		/// <param name="data">入参</param>
		/// <returns></returns>
		public ResEntity<ResProductListConditionNums> InlayProductListConditionNumsV2(ReqInlayProductListCondition data, RequestHead<ClientEntity> Client = null)
		{
			ResEntity<ResProductListConditionNums> res = new ResEntity<ResProductListConditionNums>().Create();
			if (Client != null)
			{ client = Client; }
			var xres = new ResProductListConditionNums();

			var user = TjCommon.GetUser(client);
			data.CustomerId = user.CustomerId;
			// Unlike the list counter, this assigns the shared productAlbums and searchProducts
			// fields, so GetSearchProductMainModels later works on this freshly loaded set.
			productAlbums = dataService.GetSearchProductAlbums();
			searchProducts = dataService.GetSearchProductMain();
			var SearchBaseTags = dataService.GetSearchBaseTags();
			var allPriceMechanism = dataService.GetAllPriceMechanismDetails(data?.CustomerId);
			Expression<Func<SearchProductMainModel, bool>> productWhere = LinqExtensions.True<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.SearchProductMainModel>();
			// Here the ProductSearch object is passed as the last argument and no JSON is given,
			// and there is no role-mark step.
			ExpressionHelper.GetV2ExpProductFunc(null, ref productWhere, null, null, allPriceMechanism, data.ProductSearch);

			//寻找标签
			List<PlusTagItems> tagItemsList = null;
			if (data.ProductSearch.TagItemId.IsNotEmptyList())
			{
				//标签
				tagItemsList = SearchBaseTags.Where(t => data.ProductSearch.TagItemId.Contains(t.TagItemId)).Distinct().ToList();

				if (tagItemsList.IsNotEmptyList())
				{
					Expression<Func<SearchProductMainModel, bool>> tagWhere = LinqExtensions.True<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.SearchProductMainModel>();
					foreach (var item in tagItemsList.Select(p => p.TagId).Distinct().ToList())
					{
						var tagItems = tagItemsList.Where(p => p.TagId == item).ToList();
						var itemIds = tagItems.Select(p => p.TagItemId).ToList();
						HashSet<int> tProductIntIds = productAlbums.Where(t => itemIds.Contains(t.TagItemId)).Select(t => t.ProductIntId).ToHashSet();
						tagWhere = tagWhere.And(a => tProductIntIds.Contains(a.ProductIntId));

					}
					productWhere = productWhere.And(tagWhere);
				}
			}

			xres.GoodsNums = searchProducts.Where(productWhere.Compile()).Count();

			res.Data = xres;
			res.Msg = "获取成功";
			return res;
		}

		/// <summary>
		/// 商品列表页面商品数据 条件筛选
		/// </summary>
		/// <param name="data"></param>
		/// <param name="pagination"></param>
		/// <param name="Client"></param>
		/// <returns></returns>
		public List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.SearchProductMainModel> GetSearchProductMainModels(ProductSearch data, Pagination pagination = null, RequestHead<ClientEntity> Client = null)
		{
			string redisKey = $"CacheMark_GetSearchProductMain";
			var cacheMark = redisCache.GetCache<string>(redisKey);
			// The reload check runs when the held product set is empty or the 35-minute mark has
			// expired.
			if (searchProducts.IsNotEmptyList() == false
				|| cacheMark.IsEmpty()
				)
			{
				#region 缓存修改标识
				var redisResetMarkKey = $"ResetMarkKey_GetSearchProductMain";
				// A 1-minute reset mark limits reloads to one per minute, except when
				// searchProducts is null, which always reloads. An empty but non-null set is kept
				// while the reset mark exists.
				if (searchProducts == null || redisCache.GetCache<string>(redisResetMarkKey).IsEmpty())
				{
					redisCache.WriteCache("1", redisResetMarkKey, DateTime.Now.AddMinutes(1));
					searchProducts = dataService.GetSearchProductMain().ToHashSet();
				}
				#endregion
				// The 35-minute mark is renewed even when no reload happened.
				redisCache.WriteCache(redisKey, redisKey, DateTime.Now.AddMinutes(35));
			}

			//专题搜索之前
			if (data.CustomerSpecialMainId?.Count > 0)
			{
				// Only the first custom special id is used, and its product DataIds replace
				// data.ProductId.
				var specialProducts = new StoreCustomSpecialProductBLL().GetSpecialProductList(new { customSpecialId = data.CustomerSpecialMainId[0] }.ToJson()).ToList();
				data.ProductId = specialProducts.Select(n => n.DataId).ToList();
			}

			if (data.SpecialTypeId.IsNotEmptyList())
			{
				// The special type runs after the custom special, so when its details are
				// non-empty its DataIds replace the ProductId list set just above.
				var specialInfo = new ZJCommonInfo(Client).GetSpecialDetails(new { specialTypeId = data.SpecialTypeId.FirstOrDefault() }.ToJson())?.ToList();
				if (specialInfo.IsNotEmptyList())
				{
					data.ProductId = specialInfo?.Select(t => t.DataId).ToList();
				}
			}

			Expression<Func<SearchProductMainModel, bool>> where = LinqExtensions.True<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.SearchProductMainModel>();
			ExpressionHelper.GetV2ExpProductFunc(data.ToJson(), ref where);
			var list = searchProducts.Where(where.Compile()).ToHashSet();
			if (pagination.IsNotEmpty())
			{
				// The offset is (page - 1) * rows; for example, page 3 with 20 rows gives 40. With
				// 50 matches the row count becomes 10, and an offset of 60 returns an empty list.
				var index = pagination.page == 1 ? 0 : (pagination.page - 1) * pagination.rows;
				if (index >= list.Count)
				{
					return new List<SearchProductMainModel>();
				}
				var row = list.Count - index > pagination.rows ? pagination.rows : list.Count - index;
				return new List<SearchProductMainModel>(list).GetRange(index, row);
			}

			// Without pagination, every match is returned.
			return new List<SearchProductMainModel>(list);
		}
	}
}
