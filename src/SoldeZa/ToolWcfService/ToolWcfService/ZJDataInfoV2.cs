/*
 * Serves paged lists of inlay products for the calling customer through two entry points of a
 * partial class that share its client, dataService and redisCache fields. InlayProductList fills
 * in request defaults and builds a cache key from the filters. It then either returns a cached
 * page, or queries the data service, prices the rows against base gold prices and the customer
 * account, applies flash-sale prices, reorders the page and caches it. InlayProductListTmp hands
 * the filters to OwnDataConvert.GetsInlayProductSearch and returns the raw query rows without
 * caching or pricing. Both methods put any exception into the response instead of throwing it.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Loger;
using Learun.Util;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
	public partial class ZJDataInfoV2
	{
		/// <summary>
		/// Returns one page of inlay products. A non-null Client replaces the shared client field
		/// on this instance.
		/// </summary>
		public ResEntity<List<ResInlayProductList>> InlayProductList(ReqInlayProductList data, RequestHead<ClientEntity> Client = null)
		{
			ResEntity<List<ResInlayProductList>> resEntity = new ResEntity<List<ResInlayProductList>>();
			if (Client != null)
			{
				client = Client;
			}
			if (data.ProductSearch == null)
			{
				data.ProductSearch = new InlayProductSearch();
			}
			// With no pagination, the first page of 20 rows is used. If product ids are given,
			// Rows is widened to their count so an id lookup fits on one page; for example, 35 ids
			// give Rows = 35.
			if (data.Pagination == null)
			{
				data.Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination
				{
					Page = 1,
					Rows = 20
				};
				if (data.ProductSearch.ProductId.IsNotEmptyList())
				{
					data.Pagination.Rows = data.ProductSearch.ProductId.Count();
				}
			}
			// w is the query-side pagination: its sidx and sord set the query order, and its
			// records value is read back as the total count after the query.
			Learun.Util.Pagination w = data.Pagination.ComparePage();
			// When the default CreateDate order or no order at all is requested, rows sort by
			// SortCode and CreateDate descending, then by GoodsNo.
			if (w.sidx == "CreateDate" && w.sord == "")
			{
				w.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
			}
			if (w.sidx == "" && w.sord == "")
			{
				w.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
			}
			if (data.ProductSearch == null)
			{
				resEntity.Code = EnumCode.未捕获异常;
				resEntity.Msg = "参数ProductSearch不能为null！";
				return resEntity;
			}
			// The SpecialMark goods mark asks for a random order through NEWID().
			if (!data.ProductSearch.IsEmpty() && data.ProductSearch.GoodsMark == "SpecialMark")
			{
				w.sidx = " NEWID() ";
			}
			try
			{
				ClientEntity user = TjCommon.GetUser(client);
				// key names a cacheable request, and marks stays true only while every filter so
				// far fits in the key. Any list filter with more than one value sets marks to
				// false, and the request is then neither read from nor written to the cache. For
				// example, ProductId ["A"] with CategoryId ["C"] appends _A_C.
				string key = "";
				bool marks = true;
				// The key prefix joins the current method's name, taken from the stack frame, with
				// the customer code, so each customer gets separate entries.
				key = "ToolWcfService_ZJDataInfoV2_" + new StackTrace().GetFrame(0).GetMethod()
					.Name + "_" + user.CustomerEnCode;
				if (data.ProductSearch == null)
				{
					marks = true;
				}
				if (data.ProductSearch.ProductId.IsNotEmptyList())
				{
					if (data.ProductSearch.ProductId.Count == 1 && marks)
					{
						key = key + "_" + data.ProductSearch.ProductId[0];
						marks = true;
					}
					else
					{
						marks = false;
					}
				}
				if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() && marks)
				{
					if (data.ProductSearch.PriceMechanismIds.Count == 1 && marks)
					{
						key = key + "_" + data.ProductSearch.PriceMechanismIds[0];
						marks = true;
					}
					else
					{
						marks = false;
					}
				}
				if (data.ProductSearch.PriceAddId.IsNotEmptyList() && marks)
				{
					if (data.ProductSearch.PriceAddId.Count == 1 && marks)
					{
						key = key + "_" + data.ProductSearch.PriceAddId[0];
						marks = true;
					}
					else
					{
						marks = false;
					}
				}
				if (data.ProductSearch.CategoryId.IsNotEmptyList())
				{
					if (data.ProductSearch.CategoryId.Count == 1 && marks)
					{
						key = key + "_" + data.ProductSearch.CategoryId[0];
						marks = true;
					}
					else
					{
						marks = false;
					}
				}
				if (data.ProductSearch.ClassificationId.IsNotEmptyList())
				{
					if (data.ProductSearch.ClassificationId.Count == 1 && marks)
					{
						key = key + "_" + data.ProductSearch.ClassificationId[0];
						marks = true;
					}
					else
					{
						marks = false;
					}
				}
				if (data.ProductSearch.CategoryItemId.IsNotEmptyList())
				{
					if (data.ProductSearch.CategoryItemId.Count == 1 && marks)
					{
						key = key + "_" + data.ProductSearch.CategoryItemId[0];
						marks = true;
					}
					else
					{
						marks = false;
					}
				}
				if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())
				{
					if (data.ProductSearch.GoldTypeItemId.Count == 1 && marks)
					{
						key = key + "_" + data.ProductSearch.GoldTypeItemId[0];
						marks = true;
					}
					else
					{
						marks = false;
					}
				}
				if (data.ProductSearch.TagItemId.IsNotEmptyList())
				{
					if (data.ProductSearch.TagItemId.Count == 1 && marks)
					{
						key = key + "_" + data.ProductSearch.TagItemId[0];
						marks = true;
					}
					else
					{
						marks = false;
					}
				}
				// Stone weights are a range of one or two values, and all of them are joined into
				// the key; for example, [0.1, 0.5] appends _0.1_0.5.
				if (data.ProductSearch.StoneWeights.IsNotEmptyList())
				{
					if ((data.ProductSearch.StoneWeights.Count == 2 || data.ProductSearch.StoneWeights.Count == 1) && marks)
					{
						key = key + "_" + string.Join("_", data.ProductSearch.StoneWeights);
						marks = true;
					}
					else
					{
						marks = false;
					}
				}
				ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
				List<SpecialDetailsEntity> list = null;
				// A special type filter is resolved to its member product ids, which replace any
				// ProductId filter. An empty special list returns success with a no-data message
				// before any product query runs.
				if (data.ProductSearch.SpecialTypeId.IsNotEmptyList())
				{
					list = zJCommonInfo.GetSpecialDetails(new SpecialTypeQuery<string>(data.ProductSearch.SpecialTypeId.FirstOrDefault()).ToJson()).ToList();
					if (!list.IsNotEmptyList())
					{
						resEntity.Code = EnumCode.操作成功;
						resEntity.Msg = "暂无数据";
						return resEntity;
					}
					data.ProductSearch.ProductId = ((list != null) ? list.Select((SpecialDetailsEntity t) => t.DataId).ToList() : null);
					if (marks)
					{
						key = key + "_" + data.ProductSearch.SpecialTypeId[0];
						marks = true;
					}
				}
				if (data.ProductSearch.ProductTopId.IsNotEmptyList() && marks)
				{
					key = key + "_" + data.ProductSearch.ProductTopId[0];
					marks = true;
				}
				List<CustomerCollectionEntity> list2 = null;
				// A collector filter likewise replaces ProductId with the collector's saved
				// products. The collection count is part of the key, so a change in that count
				// leads to a different cache entry.
				if (data.ProductSearch.CollectorId.IsNotEmpty())
				{
					list2 = new StoreCustomerCollectionBLL().GetWcfPageList(new CollectorQuery<string>(data.ProductSearch.CollectorId).ToJson()).ToList();
					if (!list2.IsNotEmptyList())
					{
						resEntity.Code = EnumCode.操作成功;
						resEntity.Msg = "暂无数据";
						return resEntity;
					}
					data.ProductSearch.ProductId = list2.Select((CustomerCollectionEntity t) => t.ProductId).ToList();
					if (marks)
					{
						key = key + "_" + data.ProductSearch.CollectorId + $"_{list2.Count()}";
						marks = true;
					}
				}
				// Only pages 1 to 5 are cached, keyed by page, rows and the requested sort. Deeper
				// pages always go to the data service.
				if (data.Pagination != null && data.Pagination.Page <= 5 && marks)
				{
					key = key + "_" + data.Pagination.Page + "_" + data.Pagination.Rows;
					key = key + "_" + data.Pagination.Sidx;
					key = key + "_" + data.Pagination.Sord;
					marks = true;
				}
				else
				{
					marks = false;
				}
				// A search string, gold weight bounds or size bounds turn caching off.
				if (!data.ProductSearch.SearchString.IsEmpty() || data.ProductSearch.GoldWeightStart != 0.0 || data.ProductSearch.GoldWeightEnd != 0.0 || !data.ProductSearch.SizeStrStart.ToInt().IsEmpty() || (!data.ProductSearch.SizeStrEnd.ToInt().IsEmpty() && marks))
				{
					marks = false;
				}
				if (marks)
				{
					// A cached result is used only if its record count is positive; otherwise the
					// query runs again.
					ResEntity<List<ResInlayProductList>> cache = redisCache.GetCache<ResEntity<List<ResInlayProductList>>>(key);
					if (cache != null && cache.RecordCount > 0)
					{
						return cache;
					}
				}
				// The customer id and main stone mark are set after the key is built. The customer
				// is still covered by the customer code in the key prefix.
				data.ProductSearch.CustomerId = user.CustomerId;
				data.ProductSearch.MainStoneMark = 1;
				List<ResInlayProductList> list3 = new List<ResInlayProductList>();
				SearchExpendModel sem = new SearchExpendModel();
				list3 = dataService.GetInlayProductList(w, data.ProductSearch).ToList();
				// The raw rows become the returned list using the base gold prices and the
				// customer's account. A missing account stops the request with an error.
				List<ResGetGoldPrice> list4 = zJCommonInfo.GetBaseGoldPrice().Data;
				ClientCustomerMainEntity accountInfo = dataService.GetAccountInfo(user.CustomerId);
				if (accountInfo == null)
				{
					resEntity.Code = EnumCode.未捕获异常;
					resEntity.Msg = "客户信息获取失败！";
					return resEntity;
				}
				List<ResInlayProductList> list5 = list3.ResInlayProductList(6, list4, null, accountInfo, sem);
				// Products in an active flash sale have their SellPrice replaced by the first
				// matching flash-sale price.
				List<FlashSaleInfo> flashSaleInfo = new ActivityInfo(client).GetFlashSaleInfo(list5.Select((ResInlayProductList n) => n.ProductId));
				if (flashSaleInfo?.Count > 0)
				{
					List<ResInlayProductList> list6 = list5;
					for (int i = 0; i < list6.Count; i++)
					{
						ResInlayProductList item = list6[i];
						if (flashSaleInfo.Any((FlashSaleInfo n) => n.ProductId == item.ProductId))
						{
							FlashSaleInfo flashSaleInfo2 = flashSaleInfo.Where((FlashSaleInfo n) => n.ProductId == item.ProductId).FirstOrDefault();
							item.SellPrice = Convert.ToDouble(flashSaleInfo2.PriceValue);
						}
					}
				}
				// For a collector query, the page is reordered by collection date, newest first.
				// Collected products that are not on this page are left out.
				if (list2.IsNotEmptyList())
				{
					List<ResInlayProductList> list7 = new List<ResInlayProductList>();
					IEnumerable<string> ProductIds = list5.Select((ResInlayProductList t) => t.ProductId);
					IOrderedEnumerable<CustomerCollectionEntity> orderedEnumerable = from t in list2
						where ProductIds.Contains(t.ProductId)
						orderby t.CreateDate descending
						select t;
					foreach (CustomerCollectionEntity item2 in orderedEnumerable)
					{
						ResInlayProductList item3 = list5.Where((ResInlayProductList t) => t.ProductId == item2.ProductId).FirstOrDefault();
						list7.Add(item3);
					}
					list5 = list7;
				}
				else if (w.sord.ToLower().Contains("asc") && w.sidx.Contains("SellPrice"))
				{
					list5 = list5.OrderBy((ResInlayProductList x) => x.SellPrice).ToList();
				}
				else if (w.sord.ToLower().Contains("desc") && w.sidx.Contains("SellPrice"))
				{
					list5 = list5.OrderByDescending((ResInlayProductList x) => x.SellPrice).ToList();
				}
				resEntity.Data = list5;
				resEntity.RecordCount = w.records;
				// Only non-empty results are cached, and they expire after LongDataExpireTime
				// minutes.
				if (marks && list5.IsNotEmptyList())
				{
					redisCache.WriteCache(resEntity, key, DateTime.Now.AddMinutes(LongDataExpireTime));
				}
				return resEntity;
			}
			catch (Exception ex)
			{
				// Failures are returned in the response with the request JSON appended to the
				// message.
				resEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
				return resEntity;
			}
		}

		/// <summary>
		/// Returns the query rows without pricing. Unlike InlayProductList, it supplies no default
		/// pagination, reads no cache and applies no gold or flash-sale pricing.
		/// </summary>
		public ResEntity<List<ResInlayProductList>> InlayProductListTmp(ReqInlayProductList data, RequestHead<ClientEntity> Client = null)
		{
			ResEntity<List<ResInlayProductList>> resEntity = new ResEntity<List<ResInlayProductList>>().Create();
			if (Client != null)
			{
				client = Client;
			}
			Learun.Util.Pagination w = data.Pagination.ComparePage();
			if (data.ProductSearch == null)
			{
				resEntity.Code = EnumCode.未捕获异常;
				resEntity.Msg = "参数ProductSearch不能为null！";
				return resEntity;
			}
			try
			{
				ClientEntity user = TjCommon.GetUser(client);
				if (!data.Device.IsEmpty())
				{
					data.Device.ToInt();
				}
				string key = "";
				bool marks = true;
				data.ProductSearch.CustomerId = user.CustomerId;
				data.ProductSearch.MainStoneMark = 1;
				key = $"ToolWcfService_ZJDataInfoV2_ProductListTmp_{user.CustomerEnCode}_{data.ProductSearch.MainStoneMark}";
				// The request, pagination, response, key and marks are passed by reference, so
				// this helper can change the filters and the sort before the query runs.
				OwnDataConvert.GetsInlayProductSearch(data, ref w, ref resEntity, ref key, ref marks, client);
				List<ResInlayProductList> data2 = dataService.GetInlayProductList(w, data.ProductSearch).ToList();
				resEntity.Data = data2;
				// The total count is taken from w.records after the query call.
				resEntity.RecordCount = w.records;
				resEntity.Msg = "获取成功";
				return resEntity;
			}
			catch (Exception ex)
			{
				resEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
				return resEntity;
			}
		}
	}
}
