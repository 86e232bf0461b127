/*
 * Returns one page of priced products for the calling customer, either from a filtered product
 * search or from that customer's browse history. ProductList first fixes up paging and builds the
 * SQL sort clause, then turns special types, collections or browse logs into an explicit product
 * id list. It builds a Redis key from the single-valued filters and serves a cached page when it
 * can. Otherwise it queries dataService, prices rows through OwnDataConvert using the account,
 * base gold price and add-price rates, applies flash-sale prices and reorders. It shares the
 * client, redisCache, dataService and DataExpireTime members, and a supplied Client replaces the
 * stored client before any of them is used.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;

namespace TALBEREN.Application.ToolWcfService
{

    public partial class ZJDataInfo
    {
        #region 商品
        public ResListEntity<List<ResProductList>> ProductList(ReqProductList data, RequestHead<ToolEntity.ClientEntity> Client = null, ReqBrowseProduct browseProduct = null, ReqProductTopsModel reqProductTops = null)
        {
            ResListEntity<List<ResProductList>> res = new ResListEntity<List<ResProductList>>().Create();
            // The stored client is read later by TjCommon.GetUser, ZJCommonInfo, ActivityInfo and
            // GetCustomerPriceRate, so it must be replaced here, before any of those calls, for
            // them to act for the right caller.
            if (Client != null)
            {
                client = Client;
            }
            if (data.Pagination == null)
            {
                data.Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination()
                {
                    Page = 1,
                    Rows = 20
                };
                // When the caller asks for explicit products without paging, the page size becomes
                // the id count so all of them come back on page 1. For example, 35 ids give Rows =
                // 35 instead of 20.
                if (data.ProductSearch != null && data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    data.Pagination.Rows = data.ProductSearch.ProductId.Count();
                }
            }
            if (data.Pagination.Sidx.IsEmpty())
            {
                data.Pagination.Sidx = "SortCode";
            }
            // The rules below rewrite convert.sidx into a full ORDER BY list and leave the
            // Pagination object as it was. The cache key later uses Pagination.Sidx and Sord, not
            // this rewritten clause.
            var convert = ConvertObject.ComparePage(data.Pagination);
            // NewMark is sorted as CreateDate, and SortCode Desc breaks ties.
            if (!convert.sidx.IsEmpty() && convert.sidx.Contains("NewMark"))
            {
                convert.sidx = convert.sidx.Replace("NewMark", "CreateDate");
                convert.sidx += ", SortCode Desc";
            }
            // A bare CreateDate sort, or no sort at all, gets the default three-column ordering:
            // newest first, then SortCode, then GoodsNo.
            if (convert.sidx == "CreateDate" && convert.sord == "")
            {
                convert.sidx = "CreateDate Desc" + " ," + "SortCode Desc" + "," + "GoodsNo";
            }
            if (convert.sidx == "" && convert.sord == "")
            {
                convert.sidx = "CreateDate Desc" + " ," + "SortCode Desc" + "," + "GoodsNo";
            }
            if (!convert.sidx.IsEmpty() && convert.sidx.Contains("FineMark"))
            {
                convert.sidx += ", SortCode desc";
            }
            // Sorting by price puts MinGoldWeight first in the same direction. For example, sidx
            // "SellPrice" with sord "asc" becomes "MinGoldWeight asc, SellPrice asc ". The price
            // order is applied again in memory near the end.
            if (convert.sidx.IsNotEmpty() && convert.sidx.Contains("SellPrice"))
            {
                convert.sidx = "MinGoldWeight " + convert.sord + ", " + convert.sidx + " " + convert.sord + " ";
            }
            // This check comes after the paging setup, so Pagination is already filled in when the
            // method fails here.
            if (data.ProductSearch == null)
            {
                res.Code = EnumCode.Fail;
                res.Msg = "参数ProductSearch不能为null！";
                return res;
            }
            // NEWID() gives a random order, so each call for this mark returns a different slice.
            if (!data.ProductSearch.IsEmpty() && data.ProductSearch.GoodsMark == "SpecialMark") //特价商品分页排序随机
            {
                convert.sidx = " NEWID() ";
            }
            // Only the first CustomerSpecialMainId is used. Its product ids replace any ProductId
            // list the caller sent.
            if (data.ProductSearch?.CustomerSpecialMainId?.Count > 0)
            {
                var i = new StoreCustomSpecialProductBLL().GetSpecialProductList(new { CustomerSpecialMainId = data.ProductSearch.CustomerSpecialMainId[0] }.ToJson()).ToList();
                data.ProductSearch.ProductId = i.Select(n => n.DataId).ToList();
            }
            try
            {
                var user = TjCommon.GetUser(client);
                // An empty Device defaults to 6. The device value is part of the cache key and is
                // also passed to OwnDataConvert for pricing.
                var device = data.Device.IsEmpty() ? 6 : data.Device.ToInt();
                string recKey = "";
                bool IsCache = true;
                #region 获取参数:缓存Key
                // The prefix ends with an underscore and another is added, so a key looks like
                // "ToolWcfService_ZJDataInfo_ProductList__C1_6_X" for customer code C1, device 6
                // and GoodsMark X.
                recKey = "ToolWcfService_ZJDataInfo_ProductList_";
                recKey += "_" + user.CustomerEnCode;
                recKey += "_" + device + "_" + data.ProductSearch.GoodsMark;

                if (data.ProductSearch == null)
                {
                    IsCache = true;
                }
                // Each multi-value filter below follows the same rule. Exactly one entry appends
                // that id to the key. Two or more entries turn caching off for the rest of the
                // call, because the key holds only one id per filter.
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ProductId.Count == 1 & IsCache)
                    {
                        recKey += "_" + data.ProductSearch.ProductId[0];
                        IsCache = true;
                    }
                    else
                        IsCache = false;
                }
                if (data.ProductSearch.NotProductId.IsNotEmptyList())
                {
                    if (data.ProductSearch.NotProductId.Count == 1 & IsCache)
                    {
                        recKey += "_" + data.ProductSearch.NotProductId[0];
                        IsCache = true;
                    }
                    else
                        IsCache = false;
                }
                // Unlike the other filters, this one is skipped entirely once caching is already
                // off, so its id never lands in the key then.
                if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() & IsCache)
                {
                    if (data.ProductSearch.PriceMechanismIds.Count == 1 & IsCache)
                    {
                        recKey += "_" + data.ProductSearch.PriceMechanismIds[0];
                        IsCache = true;
                    }
                    else
                        IsCache = false;
                }
                if (data.ProductSearch.CategoryId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryId.Count == 1 & IsCache)
                    {
                        recKey += "_" + data.ProductSearch.CategoryId[0];
                        IsCache = true;
                    }
                    else
                        IsCache = false;
                }
                if (data.ProductSearch.ClassificationId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ClassificationId.Count == 1 & IsCache)
                    {
                        recKey += "_" + data.ProductSearch.ClassificationId[0];
                        IsCache = true;
                    }
                    else
                        IsCache = false;
                }
                if (data.ProductSearch.CategoryItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryItemId.Count == 1 & IsCache)
                    {
                        recKey += "_" + data.ProductSearch.CategoryItemId[0];
                        IsCache = true;
                    }
                    else
                        IsCache = false;
                }
                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.GoldTypeItemId.Count == 1 & IsCache)
                    {
                        recKey += "_" + data.ProductSearch.GoldTypeItemId[0];
                        IsCache = true;
                    }
                    else
                        IsCache = false;
                }
                // Tag filters are not in the key, so any tag turns caching off.
                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                {
                    IsCache = false;
                }
                var talberenDataInfo = new ZJCommonInfo(client);
                // A special type replaces ProductId with that type's products. Only the first
                // SpecialTypeId is used. A type with no products ends the call early with success
                // and an empty list.
                if (data.ProductSearch.SpecialTypeId.IsNotEmptyList())
                {
                    var spx = talberenDataInfo.GetSpecialDetails(new { SpecialTypeId = data.ProductSearch.SpecialTypeId.FirstOrDefault() }.ToJson())
                        .ToList();
                    if (!spx.IsNotEmptyList())
                    {
                        res.Data = new List<ResProductList>();
                        res.Code = EnumCode.Success;
                        res.Msg = "暂无数据";
                        return res;
                    }
                    data.ProductSearch.ProductId = spx?.Select(t => t.DataId).ToList() ?? null;
                    if (IsCache)
                    {
                        recKey = recKey + "_" + data.ProductSearch.SpecialTypeId[0];
                        IsCache = true;
                    }
                }
                if (data.ProductSearch.ProductTopId.IsNotEmptyList())
                {
                    if (IsCache)
                    {
                        recKey = recKey + "_" + data.ProductSearch.ProductTopId[0];
                        IsCache = true;
                    }
                }
                // A single top id passed separately overrides any ProductTopId list in the search.
                // It goes into the key only while caching is still allowed.
                if (reqProductTops != null && reqProductTops.ProductTopId.IsNotEmpty())
                {
                    data.ProductSearch.ProductTopId = new List<string>() { reqProductTops.ProductTopId };
                    if (IsCache)
                    {
                        recKey = recKey + "_" + reqProductTops.ProductTopId;
                        IsCache = true;
                    }
                }
                List<CustomerCollectionEntity> customercollec = null;
                // Filtering by collector replaces ProductId with that customer's collected
                // products. The list is kept so the final order can follow collection time.
                if (data.ProductSearch.CollectorId.IsNotEmpty())
                {
                    customercollec = new StoreCustomerCollectionBLL().GetWcfPageList((new { CustomerId = data.ProductSearch.CollectorId }.ToJson()), null).ToList();
                    if (!customercollec.IsNotEmptyList())
                    {
                        res.Data = new List<ResProductList>();
                        res.Code = EnumCode.Success;
                        res.Msg = "暂无数据";
                        return res;
                    }
                    data.ProductSearch.ProductId = customercollec.Select(t => t.ProductId).ToList();
                    if (IsCache)
                    {
                        // The collection size is in the key. Adding or removing a favourite
                        // changes the key, so a stale cached page is not returned.
                        recKey = recKey + "_" + data.ProductSearch.CollectorId + $"_{customercollec.Count()}";
                        IsCache = true;
                    }
                }
                // Only pages 1 to 5 are cached. Because & binds tighter than &&, the check reads
                // as Page <= 5 and IsCache, so a page of 6 or a caching flag already off turns
                // caching off.
                if (data.Pagination != null && data.Pagination.Page <= 5 & IsCache)
                {
                    recKey += "_" + data.Pagination.Page.ToString();
                    recKey += "_" + data.Pagination.Rows.ToString();
                    recKey += "_" + data.Pagination.Sidx;
                    recKey += "_" + data.Pagination.Sord;
                    IsCache = true;
                }
                else
                {
                    IsCache = false;
                }
                // Browse-history requests never use the product-list cache. They have their own
                // cache under a separate key further down.
                if (browseProduct.IsNotEmpty())
                {
                    IsCache = false;//取消加载缓存查询
                }

                // Free-text, weight and size filters are not in the key, so any of them turns
                // caching off. & binds tighter than ||, so IsCache only guards the last test, but
                // setting false again has no effect.
                if (!data.ProductSearch.SearchString.IsEmpty()
                || !data.ProductSearch.GoldWeightStart.Equals(0)
                || !data.ProductSearch.GoldWeightEnd.Equals(0)
                || !data.ProductSearch.SizeStrStart.ToInt().IsEmpty()
                || !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty()
                & IsCache)
                {
                    IsCache = false;//取消加载缓存查询
                }

                #endregion 获取参数
                if (IsCache)
                {
                    // A cached page is used only when it reports at least one record. An empty
                    // cached result falls through to a live query.
                    var recordData = redisCache.GetCache<ResListEntity<List<ResProductList>>>(recKey);
                    if (recordData != null && recordData.RecordCount > 0)
                    {
                        return recordData;
                    }
                }
                // CustomerId is set only after the cache lookup, since the key is built from
                // CustomerEnCode.
                data.ProductSearch.CustomerId = user.CustomerId;

                #region 客户信息
                // The account is needed later by OwnDataConvert to price the rows. The method
                // fails before any product query if it cannot be loaded.
                var account = dataService.GetAccountInfo(user.CustomerId);
                if (account == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "客户信息获取失败！";
                    return res;
                }
                #endregion

                #region 客户搜索
                //客户搜索
                SearchExpendModel searchExpend = new SearchExpendModel();

                #endregion
                List<ResProductList> prdList = new List<ResProductList>();
                // Browse-history branch. It first loads the customer's viewed products, with their
                // own paging, then fetches those products by id.
                if (browseProduct.IsNotEmpty())
                {
                    browseProduct.CustomerId = user.CustomerId;
                    string strKey = "ToolWcfService_ZJDataInfo_BrowseProductList_" + user.CustomerId;
                    bool addCache = true;
                    StringBuilder sb = new StringBuilder();
                    List<ResBrowseHistory> resData = new List<ResBrowseHistory>();
                    if (data.CustomerId.IsNotEmpty())
                    {
                        sb.Append($" and  b.CustomerId='{data.CustomerId}' ");
                    }
                    // Any Category other than 1 or 2 is treated as 1. Category 1 filters on
                    // StoreCustomerId, and category 2 requires a non-empty WechatId.
                    if (!(browseProduct.Category == 1 || browseProduct.Category == 2))
                    {
                        browseProduct.Category = 1;
                    }
                    strKey += $"_{browseProduct.Category}";
                    if (browseProduct.Category == 1)
                    {
                        sb.Append($"\n and  b.Category={browseProduct.Category} ");
                        if (!browseProduct.VisitorId.IsEmpty())
                        {
                            sb.Append($"\n and  b.StoreCustomerId='{browseProduct.VisitorId}' ");
                            strKey += $"_{browseProduct.VisitorId}";
                        }
                    }
                    else if (browseProduct.Category == 2)
                    {
                        sb.Append($"\n and  b.Category={browseProduct.Category} and isnull(b.WechatId,'')!='' ");
                        if (!browseProduct.VisitorId.IsEmpty())
                        {
                            sb.Append($"\n and b.WechatId ='{browseProduct.VisitorId}' ");
                            strKey += $"_{browseProduct.VisitorId}";
                        }
                    }

                    // Explicit start and end dates take priority over DateType. Both bounds are
                    // exclusive and compared as yyyy-MM-dd strings.
                    if (browseProduct.StartDate.IsNotEmpty() && browseProduct.EndDate.IsNotEmpty())
                    {
                        sb.Append($"\n and  b.CreateDate<'{browseProduct.EndDate.ToDate():yyyy-MM-dd}' and b.CreateDate>'{browseProduct.StartDate.ToDate():yyyy-MM-dd}' ");
                    }
                    else if (!browseProduct.DateType.IsEmpty())
                    {
                        // The dts and dte defaults give a seven-day window for any DateType not
                        // listed below. In every case dte is dts cut to midnight, and the filter
                        // keeps rows after dte and up to now.
                        DateTime dts = DateTime.Now.AddDays(-6);
                        DateTime dte = dts.ToString("yyyy-MM-dd").ToDate();
                        // Today's views change too often to cache, so DateType 0 or 1 turns off
                        // the browse cache.
                        if (browseProduct.DateType < 2)
                        {
                            addCache = false;
                        }
                        switch (browseProduct.DateType)
                        {
                            case 1://当天浏览
                                dts = DateTime.Now;
                                dte = dts.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 2://最近七天
                                dts = DateTime.Now.AddDays(-6);
                                dte = dts.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 3://最近一个月
                                // A month-long window starts one day after the same day last
                                // month. The six-month and twelve-month cases follow the same
                                // rule.
                                dts = DateTime.Now.AddMonths(-1); dts = dts.AddDays(1);
                                dte = dts.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 4://最近六个月
                                dts = DateTime.Now.AddMonths(-6); dts = dts.AddDays(1);
                                dte = dts.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 5://最近一年
                                dts = DateTime.Now.AddMonths(-12); dts = dts.AddDays(1);
                                dte = dts.ToString("yyyy-MM-dd").ToDate();
                                break;
                        }
                        sb.Append($"\n and  b.CreateDate<=GETDATE() and b.CreateDate>'{dte.ToString("yyyy-MM-dd HH:mm:ss")}' ");
                    }
                    Learun.Util.Pagination browsePage = null;
                    // addCache only becomes false when DateType is below 2, so this condition
                    // always holds and the history is always loaded here.
                    if (addCache || browseProduct.DateType < 2)
                    {
                        // As in the product cache, only pages 1 to 5 are keyed and stored.
                        if (data.Pagination != null && data.Pagination.Page <= 5 & addCache)
                        {
                            strKey += "_" + data.Pagination.Page.ToString();
                            strKey += "_" + data.Pagination.Rows.ToString();
                            strKey += "_" + data.Pagination.Sidx;
                            strKey += "_" + data.Pagination.Sord;
                            addCache = true;
                        }
                        else
                        {
                            addCache = false;
                        }
                        List<ResBrowseHistory> rdh = redisCache.GetCache<List<ResBrowseHistory>>(strKey);
                        // The paging object is cached beside the history under a "_page" key. A
                        // cache hit can then still report the total record count.
                        browsePage = redisCache.GetCache<Learun.Util.Pagination>(strKey + "_page");
                        if (browsePage.IsEmpty())
                        {
                            browsePage = ConvertObject.ComparePage(data.Pagination);
                        }
                        if (rdh.IsNotEmptyList())
                        {
                            resData = rdh;
                        }
                        else
                        {
                            resData = new CustomerApiLogBLL().GetConsumerBrowseHistory(browseProduct, browsePage).ToList();
                            // The history and its paging are written together, and only when the
                            // history is non-empty. An empty history is queried again on the next
                            // call.
                            if (addCache && resData.IsNotEmptyList())
                            {
                                redisCache.WriteCache(resData, strKey, DateTime.Now.AddMinutes(DataExpireTime));
                                redisCache.WriteCache(browsePage, strKey + "_page", DateTime.Now.AddMinutes(DataExpireTime));
                            }
                        }
                    }
                    if (resData.IsNotEmptyList())
                    {
                        // The id list already holds one page of history, so the product query is
                        // forced to page 1 of those ids.
                        convert.page = 1;
                        data.ProductSearch.ProductId = resData.Select(t => t.ProductId).ToList();
                    }
                    else
                    {
                        res.Code = EnumCode.Success;
                        res.Msg = "查无数据";
                        res.Data = new List<ResProductList>();
                        return res;
                    }
                    prdList = dataService.GetProductList(convert, data.ProductSearch).ToList();
                    if (prdList.IsNotEmptyList())
                    {
                        ResBrowseHistory browseH = null;
                        foreach (var item in prdList)
                        {
                            // Each product's CreateDate becomes the time it was viewed, taken from
                            // the first matching history entry.
                            browseH = resData.FirstOrDefault(t => t.ProductId == item.ProductId);
                            if (browseH.IsNotEmpty())
                            {
                                item.CreateDate = browseH.CreateDate;
                            }
                        }
                    }
                    // The totals and page number come from the browse paging, so RecordCount
                    // counts history entries, not the ids fetched.
                    convert.records = browsePage.records;
                    convert.page = browsePage.page;
                }
                else
                {
                    // Only the plain search reads the customer's Four9ToThree9Mark role flag. In
                    // the browse branch searchExpend keeps its default.
                    searchExpend.Four9ToThree9Mark = talberenDataInfo.GetCustomerRoleMark(new ReqCustomerRole()
                    {
                        ChannelId = nameof(SearchExpendModel.Four9ToThree9Mark)
                    }).Data.ToBool();
                    data.ProductSearch.Four9ToThree9Mark = searchExpend.Four9ToThree9Mark ? 1 : 0;
                    prdList = dataService.GetProductList(convert, data.ProductSearch).ToList();
                }
                if (!prdList.IsNotEmptyList())
                {
                    res.Data = new List<ResProductList>();
                    res.Code = EnumCode.Success;
                    res.Msg = "暂无数据";
                    return res;
                }
                // PlusMark is set on the loaded account object just before it is passed to
                // OwnDataConvert for pricing.
                account.PlusMark = 2;
                var basePrice = talberenDataInfo.GetBaseGoldPrice(null).Data;
                List<ClientAddPriceModel> clientAddPriceModelLst = new List<ClientAddPriceModel>();
                string keyLst = "ToolWcfService_ZJDataInfo_AddPriceModel_" + user.CustomerEnCode;
                // Add-price rates are cached per CustomerEnCode. On a miss they come from
                // GetCustomerPriceRate using the base price just fetched, and they are stored only
                // when non-empty.
                var addPriceModelLst = redisCache.GetCache<List<ClientAddPriceModel>>(keyLst);
                if (addPriceModelLst != null)
                {
                    clientAddPriceModelLst = addPriceModelLst;
                }
                else
                {
                    clientAddPriceModelLst = GetCustomerPriceRate(null, basePrice, client).Data?.ClientAddPriceList;
                    if (clientAddPriceModelLst.IsNotEmptyList())
                    {
                        redisCache.WriteCache(clientAddPriceModelLst, keyLst, DateTime.Now.AddMinutes(DataExpireTime));
                    }
                }
                var ClientPrdListInfo = OwnDataConvert.ResProductList(prdList, device, basePrice, clientAddPriceModelLst, account, searchExpend);
                //闪购
                var FlashSaleInfos = new ActivityInfo(client).GetFlashSaleInfo(ClientPrdListInfo.Select(n => n.ProductId));
                // A flash-sale product's computed price is replaced by the sale price, and its
                // gold weight range and other fees are zeroed. This must run before the in-memory
                // price sort below, so that sort uses sale prices.
                if (FlashSaleInfos?.Count > 0)
                {
                    foreach (var item in ClientPrdListInfo)
                    {
                        if (FlashSaleInfos.Any(n => n.ProductId == item.ProductId))
                        {
                            var ss = FlashSaleInfos.Where(n => n.ProductId == item.ProductId).FirstOrDefault();
                            item.SellPrice = Convert.ToDouble(ss.PriceValue);
                            item.MinGoldWeight = 0;
                            item.MaxGoldWeight = 0;
                            item.SaleOtherFeePrice = 0;
                        }
                    }
                }



                //收藏排序
                if (customercollec.IsNotEmptyList())
                {
                    List<ResProductList> sortProducts = new List<ResProductList>();
                    var ProductIds = ClientPrdListInfo.Select(t => t.ProductId);
                    foreach (var item in customercollec.Where(t => ProductIds.Contains(t.ProductId)).OrderByDescending(t => t.CreateDate))
                    {
                        var info = ClientPrdListInfo.FirstOrDefault(t => t.ProductId == item.ProductId);
                        sortProducts.Add(info);
                    }
                    ClientPrdListInfo = sortProducts;
                }
                else if (convert.sord.ToLower().Contains("asc") && convert.sidx.Contains("SellPrice"))
                {
                    ClientPrdListInfo = ClientPrdListInfo.OrderBy(x => x.SellPrice).ToList();
                }
                else if (convert.sord.ToLower().Contains("desc") && convert.sidx.Contains("SellPrice"))
                {
                    ClientPrdListInfo = ClientPrdListInfo.OrderByDescending(x => x.SellPrice).ToList();
                }
                res.Data = ClientPrdListInfo;
                res.RecordCount = convert.records;
                res.Msg = "获取成功";
                //添加缓存
                if (IsCache)
                {
                    if (ClientPrdListInfo.IsNotEmptyList())
                    {
                        redisCache.WriteCache(res, recKey, DateTime.Now.AddMinutes(DataExpireTime));
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure is reported through res.Error with the message, the serialized
                // request and this method's name.
                res.Error(new Exception(e.Message + ";ErrData:" + (data as object).ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion
    }
}
