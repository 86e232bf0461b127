/*
 * Serves a paged, filtered list of inlay products for the calling customer. InlayProductList fills
 * in default search and paging values and builds a Redis key from the filters that hold a single
 * value on the first five pages. It returns a cached response when one with records exists.
 * Otherwise it queries dataService, prices the rows with gold prices and the customer's add-price
 * rates (cached per customer), applies flash-sale prices, and reorders the rows for collections or
 * SellPrice sorting. InlayProductListTmp hands filter and key handling to
 * OwnDataConvert.GetsInlayProductSearch and returns the unpriced query rows. Both methods store
 * the passed Client in the shared client field before using it.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Loger;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Web;
using ProductEntity = TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResInlayProductList;
using System.Runtime;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {

        /// <summary>
        /// Changes the caller's request object: ProductSearch.ProductId may be replaced, and
        /// CustomerId and MainStoneMark are set before the query.
        /// </summary>
        public ResEntity<List<ProductEntity>> InlayProductList(ReqInlayProductList data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ProductEntity>> resEntity = new ResEntity<List<ProductEntity>>();
            // The shared client field is read by GetUser, ZJCommonInfo, ActivityInfo and
            // GetCustomerPriceRate below. When Client is null, the field keeps whatever value it
            // already holds.
            if (Client != null)
            {
                client = Client;
            }
            // An empty search object lets the later property reads run without a null check on
            // ProductSearch.
            if (data.ProductSearch == null)
            {
                data.ProductSearch = new InlayProductSearch();
            }
            if (data.Pagination == null)
            {
                data.Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination() { Page = 1, Rows = 20 };
                // When no paging was sent and product ids were given, every requested id fits on
                // one page. For example, 35 ids give Page 1 with Rows 35 instead of 20.
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    data.Pagination.Rows = data.ProductSearch.ProductId.Count();
                }
            }

            Learun.Util.Pagination pages = ConvertObject.ComparePage(data.Pagination);
            // A CreateDate sort with no direction, or no sort at all, becomes a composite order
            // whose directions are written inside sidx itself.
            if (pages.sidx == "CreateDate" && pages.sord == "")
            {
                pages.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
            }
            if (pages.sidx == "" && pages.sord == "")
            {
                pages.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
            }
            if (data.ProductSearch == null)
            {
                resEntity.Code = EnumCode.失败;
                resEntity.Msg = "参数ProductSearch不能为null！";
                return resEntity;
            }
            // The "SpecialMark" goods mark sorts by NEWID(), which gives a random row order in SQL
            // Server.
            if (!data.ProductSearch.IsEmpty() && data.ProductSearch.GoodsMark == "SpecialMark")
            {
                pages.sidx = " NEWID() ";
            }

            try
            {
                var Me = client.GetUser();
                string Key = "";
                bool IsCache = true;
                // The key starts with the current method's name, taken from stack frame 0, and the
                // customer code, so each customer gets separate cache entries.
                Key = "ToolWcfService_ZJDataInfo_" + new StackTrace().GetFrame(0).GetMethod().Name + "_" + Me.CustomerEnCode;
                if (data.ProductSearch == null)
                {
                    IsCache = true;
                }
                // Each list filter below adds its single value to the key, and two or more values
                // turn caching off. The one-value branch also needs IsCache, so once caching is
                // off it stays off. For example, CategoryId [A] with TagItemId [B, C] appends
                // "_A", then sets IsCache to false.
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ProductId.Count == 1 && IsCache)
                    {
                        Key += "_" + data.ProductSearch.ProductId[0];
                        IsCache = true;
                    }
                    else
                    {
                        IsCache = false;
                    }
                }

                if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() && IsCache)
                {
                    if (data.ProductSearch.PriceMechanismIds.Count == 1 && IsCache)
                    {
                        Key += "_" + data.ProductSearch.PriceMechanismIds[0];
                        IsCache = true;
                    }
                    else
                    {
                        IsCache = false;
                    }
                }
                if (data.ProductSearch.CategoryId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryId.Count == 1 && IsCache)
                    {
                        Key += "_" + data.ProductSearch.CategoryId[0];
                        IsCache = true;
                    }
                    else
                    {
                        IsCache = false;
                    }
                }
                if (data.ProductSearch.ClassificationId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ClassificationId.Count == 1 && IsCache)
                    {
                        Key += "_" + data.ProductSearch.ClassificationId[0];
                        IsCache = true;
                    }
                    else
                    {
                        IsCache = false;
                    }
                }
                if (data.ProductSearch.CategoryItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryItemId.Count == 1 && IsCache)
                    {
                        Key += "_" + data.ProductSearch.CategoryItemId[0];
                        IsCache = true;
                    }
                    else
                    {
                        IsCache = false;
                    }
                }
                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.GoldTypeItemId.Count == 1 && IsCache)
                    {
                        Key += "_" + data.ProductSearch.GoldTypeItemId[0];
                        IsCache = true;
                    }
                    else
                    {
                        IsCache = false;
                    }
                }
                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.TagItemId.Count == 1 && IsCache)
                    {
                        Key += "_" + data.ProductSearch.TagItemId[0];
                        IsCache = true;
                    }
                    else
                    {
                        IsCache = false;
                    }
                }
                if (data.ProductSearch.StoneWeights.IsNotEmptyList())
                {
                    // Stone weights are cacheable with one or two values. Two values are joined
                    // into the key, so [0.5, 1] appends "_0.5_1".
                    if ((data.ProductSearch.StoneWeights.Count == 2 || data.ProductSearch.StoneWeights.Count == 1) && IsCache)
                    {
                        Key += "_" + string.Join("_", data.ProductSearch.StoneWeights);
                        IsCache = true;
                    }
                    else
                    {
                        IsCache = false;
                    }
                }

                var ZJCommonInfo = new ZJCommonInfo(client);
                List<SpecialDetailsEntity> SEntity = null;
                // Only the first SpecialTypeId is looked up. No details means a success response
                // with no data. Otherwise ProductId is overwritten with the details' DataId
                // values, replacing any ids the caller sent.
                if (data.ProductSearch.SpecialTypeId.IsNotEmptyList())
                {
                    SEntity = ZJCommonInfo.GetSpecialDetails(new { SpecialTypeId = data.ProductSearch.SpecialTypeId.FirstOrDefault() }.ToJson()).ToList();
                    if (!SEntity.IsNotEmptyList())
                    {
                        resEntity.Code = EnumCode.成功;
                        resEntity.Msg = "暂无数据";
                        return resEntity;
                    }
                    data.ProductSearch.ProductId = (SEntity != null) ? SEntity.Select(t => t.DataId).ToList() : null;

                    if (IsCache)
                    {
                        Key += "_" + data.ProductSearch.SpecialTypeId[0];
                        IsCache = true;
                    }
                }
                if (data.ProductSearch.ProductTopId.IsNotEmptyList())
                {

                    // ProductTopId only adds its first value to the key here. The filter reaches
                    // the query through ProductSearch.
                    if (IsCache)
                    {
                        Key += "_" + data.ProductSearch.ProductTopId[0];
                        IsCache = true;
                    }
                }

                List<CustomerCollectionEntity> CEntity = null;
                // The collector's collection list replaces ProductId. An empty list returns
                // success with no data. The collection count is part of the key, so adding or
                // removing a collection changes the key.
                if (data.ProductSearch.CollectorId.IsNotEmpty())
                {
                    CEntity = new StoreCustomerCollectionBLL().GetWcfPageList(new { CustomerId = data.ProductSearch.CollectorId }.ToJson(), null).ToList();
                    if (!CEntity.IsNotEmptyList())
                    {
                        resEntity.Code = EnumCode.成功;
                        resEntity.Msg = "暂无数据";
                        return resEntity;
                    }
                    data.ProductSearch.ProductId = CEntity.Select(t => t.ProductId).ToList();
                    if (IsCache)
                    {
                        Key += "_" + data.ProductSearch.CollectorId + string.Format("_{0}", CEntity.Count());
                        IsCache = true;
                    }
                }

                // Only pages 1 to 5 can be cached, keyed by the request's own page, rows, Sidx and
                // Sord rather than the rewritten pages.sidx. Page 6 or later always queries.
                if (data.Pagination != null && data.Pagination.Page <= 5 && IsCache)
                {
                    Key += "_" + data.Pagination.Page.ToString();
                    Key += "_" + data.Pagination.Rows.ToString();
                    Key += "_" + data.Pagination.Sidx;
                    Key += "_" + data.Pagination.Sord;
                    IsCache = true;
                }
                else
                {
                    IsCache = false;
                }
                // Free-text search, a gold-weight bound, or a size bound turns caching off.
                if ((!data.ProductSearch.SearchString.IsEmpty()
                    || data.ProductSearch.GoldWeightStart != 0 || data.ProductSearch.GoldWeightEnd != 0
                    || !(data.ProductSearch.SizeStrStart.ToInt()).IsEmpty() || !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty()) && IsCache)
                {
                    IsCache = false;
                }
                if (IsCache)
                {
                    //查缓存
                    var cacheData = redisCache.GetCache<ResEntity<List<ProductEntity>>>(Key);
                    // A cached response counts only when it has RecordCount greater than zero, so
                    // empty results are always queried again.
                    if (cacheData != null && cacheData.RecordCount > 0)
                    {
                        return cacheData;
                    }
                }
                //查数据
                data.ProductSearch.CustomerId = Me.CustomerId;
                data.ProductSearch.MainStoneMark = 1;
                List<ProductEntity> resProdList = new List<ProductEntity>();
                SearchExpendModel searchExpend = new SearchExpendModel();
                //根据页面传入的品类、分类、主石分类以及商品标签等条件检索符合条件的数据

                resProdList = dataService.GetInlayProductList(pages, data.ProductSearch).ToList(); ;
                List<ResGetGoldPrice> GoldPrice = ZJCommonInfo.GetBaseGoldPrice(null).Data;
                List<ClientAddPriceModel> AddPrice = new List<ClientAddPriceModel>();

                // The add-price list is cached per customer for DataExpireTime minutes. It is
                // written only when non-empty, so an empty or null result is fetched again on
                // every call.
                var key = "ToolWcfService_ZJDataInfo_AddPriceModel_" + Me.CustomerEnCode;
                var cacheCData = redisCache.GetCache<List<ClientAddPriceModel>>(key);
                if (cacheCData != null)
                {
                    AddPrice = cacheCData;
                }
                else
                {
                    // When the rate call returns no Data, AddPrice becomes null.
                    AddPrice = GetCustomerPriceRate(null, GoldPrice, client).Data?.ClientAddPriceList ?? null;
                    if (AddPrice.IsNotEmptyList())
                    {
                        //写入缓存
                        redisCache.WriteCache(AddPrice, key, DateTime.Now.AddMinutes(DataExpireTime));
                    }
                }
                //引用客户的价格系数
                var CustomerInfo = dataService.GetAccountInfo(Me.CustomerId);
                // Customer info is needed for pricing, so the request fails here instead of
                // returning unpriced rows.
                if (CustomerInfo == null)
                {
                    resEntity.Code = EnumCode.失败;
                    resEntity.Msg = "客户信息获取失败！";
                    return resEntity;
                }
                // Prices the query rows with the gold prices, add-price rates and customer info,
                // and the returned list replaces resProdList.
                resProdList = OwnDataConvert.ResInlayProductList(resProdList, 6, GoldPrice, AddPrice, CustomerInfo, searchExpend);

                //限时活动
                var data1 = new ActivityInfo(client).GetFlashSaleInfo(resProdList.Select(n => n.ProductId));
                if (data1?.Count > 0)
                {
                    foreach (var item in resProdList)
                    {
                        if (data1.Any(n => n.ProductId == item.ProductId))
                        {
                            var prod = data1.Where(n => n.ProductId == item.ProductId).FirstOrDefault();
                            item.SellPrice = Convert.ToDouble(prod.PriceValue);
                        }
                    }
                }

                // For collection queries, the result follows the collections, newest CreateDate
                // first, and keeps only products the query returned. A product collected twice
                // appears twice. For example, collections for P1 (older) and P2 (newer) give [P2,
                // P1].
                if (CEntity.IsNotEmptyList())
                {
                    List<ProductEntity> NewData = new List<ProductEntity>();
                    var ProductIds = resProdList.Select(t => t.ProductId);
                    foreach (var item in CEntity.Where(t => ProductIds.Contains(t.ProductId)).OrderByDescending(t => t.CreateDate))
                    {
                        ProductEntity Entity = resProdList.FirstOrDefault(t => t.ProductId == item.ProductId);
                        NewData.Add(Entity);
                    }
                    resProdList = NewData;
                }
                else
                {
                    // Without collections, a SellPrice sort is redone in memory, so the order
                    // reflects the final prices set above. Any other sort keeps the query order.
                    if (pages.sord.ToLower().Contains("asc")
                         && pages.sidx.Contains("SellPrice"))
                    {

                        resProdList = resProdList.OrderBy(x => x.SellPrice).ToList();
                    }
                    else if (pages.sord.ToLower().Contains("desc") && pages.sidx.Contains("SellPrice"))
                    {
                        resProdList = resProdList.OrderByDescending(x => x.SellPrice).ToList();
                    }
                }
                resEntity.Data = resProdList;
                // RecordCount takes pages.records, the total that the paging object holds after
                // the query.
                resEntity.RecordCount = pages.records;
                return resEntity;
            }
            catch (Exception ex)
            {
                // The exception message is wrapped together with the serialized request and
                // reported under this method's name. The caller receives the error response
                // instead of an exception.
                resEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                return resEntity;
            }
        }

        /// <summary>
        /// 获取镶嵌商品信息
        /// </summary>

        public ResEntity<List<ProductEntity>> InlayProductListTmp(ReqInlayProductList data, RequestHead<ClientEntity> Client = null)
        {
            // Unlike InlayProductList, no default paging or search object is created before
            // ComparePage receives data.Pagination.
            ResEntity<List<ProductEntity>> resEntity = new ResEntity<List<ProductEntity>>().Create();

            if (Client != null)
            {
                client = Client;
            }
            Learun.Util.Pagination pages = ConvertObject.ComparePage(data.Pagination);
            // A null search fails before any user lookup.
            if (data.ProductSearch == null)
            {
                resEntity.Code = EnumCode.失败;
                resEntity.Msg = "参数ProductSearch不能为null！";
                return resEntity;
            }
            try
            {
                var Me = client.GetUser();

                string Key = "";
                bool IsCache = true;
                // MainStoneMark is set before the key is built, so the key always ends in "_1".
                data.ProductSearch.CustomerId = Me.CustomerId;
                data.ProductSearch.MainStoneMark = 1;
                Key = string.Format("ToolWcfService_ZJDataInfo_ProductListTmp_{0}_{1}",
                    Me.CustomerEnCode, data.ProductSearch.MainStoneMark);
                // The search, paging, response, key and cache flag are passed by reference, so the
                // helper can rewrite any of them before the query.
                OwnDataConvert.GetsInlayProductSearch(data, ref pages, ref resEntity, ref Key, ref IsCache, client);

                // The rows are returned as the query produced them, without gold pricing,
                // flash-sale prices or in-memory reordering.
                List<ProductEntity> resProdList = dataService.GetInlayProductList(pages, data.ProductSearch).ToList();
                resEntity.Data = resProdList;
                resEntity.RecordCount = pages.records;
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
