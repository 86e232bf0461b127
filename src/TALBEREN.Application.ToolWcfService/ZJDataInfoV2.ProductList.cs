/*
 * Builds one page of products for the current client and returns it in a list envelope. It first
 * normalizes the request's pagination and sort expression. It then builds a Redis key from the
 * filters that carry a single value and returns a cached result when the request qualifies.
 * Otherwise it either turns the customer's browse history (paged and cached on its own) into a
 * product-id filter or runs the normal search. The rows are then converted using the base gold
 * price and the customer record, flash-sale prices are applied, and the list is reordered by
 * collection time or by SellPrice before the result is cached. The shared `client` field, replaced
 * when Client is passed, is what the user lookup and the helper objects below read, so that
 * replacement has to happen first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 版 本：V2
    /// </summary>
    public partial class ZJDataInfoV2
    {

        /// <summary>
        /// 商品列表(2022-10-27)
        /// </summary>
        public ResListEntity<List<ResProductList>> ProductList(ReqProductList data, RequestHead<ClientEntity> Client = null, ReqBrowseProduct browseProduct = null, ReqProductTopsModel reqProductTops = null)
        {
            // The envelope is created before any check so that every early return, error or empty,
            // hands back the same shape.
            var result = new ResListEntity<List<ResProductList>>().Create();

            if (Client != null)
            {
                // Later calls such as TjCommon.GetUser, ZJCommonInfo and ActivityInfo receive this
                // field, so a per-call client must be set here before any of them run.
                client = Client;
            }

            #region 预处理

            if (data.Pagination == null)
            {
                // This default applies only when the caller sent no pagination at all, giving page
                // 1 with 20 rows.
                data.Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination()
                {
                    Page = 1,
                    Rows = 20,
                };
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    // With explicit product ids, the row count becomes the id count so every
                    // requested product fits on one page; for example, 35 ids give Rows = 35.
                    data.Pagination.Rows = data.ProductSearch.ProductId.Count();
                }
            }

            if (data.Pagination.Sidx.IsEmpty())
            {
                // This default is written into the request's own pagination, so it also ends up in
                // the cache key built further down from data.Pagination.Sidx.
                data.Pagination.Sidx = "SortCode";
            }


            //调整分页格式
            var pagination = Common.ConvertObject.ComparePage(data.Pagination);


            if (!pagination.sidx.IsEmpty() && pagination.sidx.Contains("NewMark"))
            {
                // A NewMark sort is really a CreateDate sort with SortCode as the tie-breaker; for
                // example, "NewMark" becomes "CreateDate, SortCode Desc".
                pagination.sidx = pagination.sidx.Replace("NewMark", "CreateDate");
                pagination.sidx = $"{pagination.sidx}, SortCode Desc";
            }

            // Only a bare CreateDate with no direction is expanded into the fixed newest-first
            // order with SortCode and GoodsNo as tie-breakers.
            if (pagination.sidx == "CreateDate" && pagination.sord == "")
            {
                pagination.sidx = "CreateDate Desc ,SortCode Desc,GoodsNo";
            }

            if (pagination.sidx == "" && pagination.sord == "")
            {
                // When the converted pagination carries neither a column nor a direction, the same
                // newest-first order is used.
                pagination.sidx = "CreateDate Desc ,SortCode Desc,GoodsNo";
            }

            if (!pagination.sidx.IsEmpty() && pagination.sidx.Contains("FineMark"))
            {
                // A FineMark sort gets SortCode descending appended as its secondary key.
                pagination.sidx = $"{pagination.sidx}, SortCode desc";
            }

            if (pagination.sidx.IsNotEmpty() && pagination.sidx.Contains("SellPrice"))
            {
                // A SellPrice sort is prefixed with MinWeight in the same direction, and the
                // direction is embedded in sidx itself; for example, sidx "SellPrice" with sord
                // "asc" becomes "MinWeight asc, SellPrice asc ". The in-memory resort near the end
                // still finds "SellPrice" in this string.
                pagination.sidx = $"MinWeight {pagination.sord}, {pagination.sidx} {pagination.sord} ";
            }
            #endregion

            #region 条件校验

            // A missing search object is reported as an error instead of being treated as "no
            // filter".
            if (data.ProductSearch == null)
            {
                result.Code = Learun.Util.EnumCode.错误;
                result.Msg = "参数ProductSearch不能为null！";
                return result;
            }

            if (!data.ProductSearch.IsEmpty() && data.ProductSearch.GoodsMark == "SpecialMark")
            {
                // The SpecialMark goods mark replaces whatever sort was chosen above with a random
                // order.
                pagination.sidx = " NEWID() ";
            }

            if (data.ProductSearch?.CustomerSpecialMainId?.Count > 0)
            {
                // Only the first CustomerSpecialMainId is used to load the special product list.
                var data_specialList = new StoreCustomSpecialProductBLL().GetSpecialProductList(new { CustomerSpecialMainId = data.ProductSearch.CustomerSpecialMainId[0] }.ToJson()).ToList();
                // The caller's ProductId filter is discarded and replaced by the DataId values of
                // that special list.
                data.ProductSearch.ProductId = data_specialList.Select(n => n.DataId).ToList();

            }
            #endregion



            try
            {


                // The resolved user supplies CustomerEnCode for the cache key and CustomerId for
                // the customer lookup and the query.
                var DataUser = TjCommon.GetUser(client);
                // An empty Device value is treated as 6, and that number goes into both the key
                // and the later conversion.
                var DeviceEn = data.Device.IsEmpty() ? 6 : data.Device.ToInt();

                //redis 缓存，可做多维度查询

                var KeyId = "";
                // CanData records whether this request may be served from or written to the cache.
                // Any list filter with two or more values sets it to false, and once it is false
                // the later filters no longer extend the key.
                bool CanData = true;
                KeyId = $"ToolWcfService_ZJDataInfoV2_ProductList_";
                // The prefix already ends in "_", so the key reads like
                // "ToolWcfService_ZJDataInfoV2_ProductList__SpecialMark_6" before the customer
                // code is added.
                KeyId = $"{KeyId}_{data.ProductSearch.GoodsMark}_{DeviceEn}";//_商品标记_设备

                KeyId = $"{KeyId}_{DataUser.CustomerEnCode}";//_用户编码 

                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {//注意数量
                    // An empty list leaves both the key and the flag untouched, a single id is
                    // appended to the key, and two or more ids turn caching off.
                    if (data.ProductSearch.ProductId.Count == 1 && CanData)
                    {
                        KeyId = $"{KeyId}_{data.ProductSearch.ProductId[0]}";//_商品编号 
                        CanData = true;
                    }
                    else
                    {
                        CanData = false;
                    }


                }
                if (data.ProductSearch.NotProductId.IsNotEmptyList())
                {
                    // Excluded product ids follow the same rule: one value goes into the key, and
                    // several values disable caching.
                    if (data.ProductSearch.NotProductId.Count == 1 && CanData)
                    {
                        KeyId = $"{KeyId}_{data.ProductSearch.NotProductId[0]}";//_商品编号 
                        CanData = true;
                    }
                    else
                    {
                        CanData = false;
                    }


                }


                if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() && CanData)
                {
                    // Price mechanism ids are checked only while the request is still cacheable,
                    // using the same one-value rule.
                    if (data.ProductSearch.PriceMechanismIds.Count == 1 && CanData)
                    {
                        KeyId = $"{KeyId}_{data.ProductSearch.PriceMechanismIds[0]}";//_工费[id] 
                        CanData = true;
                    }
                    else
                    {
                        CanData = false;
                    }
                }

                if (data.ProductSearch.PriceAddId.IsNotEmptyList() && CanData)
                {
                    // Price-add ids follow the same single-value rule.
                    if (data.ProductSearch.PriceAddId.Count == 1 && CanData)
                    {
                        KeyId = $"{KeyId}_{data.ProductSearch.PriceAddId[0]}";//_加价[id] 
                        CanData = true;
                    }
                    else
                    {
                        CanData = false;
                    }
                }

                if (data.ProductSearch.CategoryId.IsNotEmptyList())
                {//注意数量
                    // Category, classification, item-style and gold-type ids below all use the
                    // same pattern: one value extends the key, and several values disable the
                    // cache.
                    if (data.ProductSearch.CategoryId.Count == 1 && CanData)
                    {
                        KeyId = $"{KeyId}_{data.ProductSearch.CategoryId[0]}";//_类目[id] 
                        CanData = true;
                    }
                    else
                    {
                        CanData = false;
                    }


                }

                if (data.ProductSearch.ClassificationId.IsNotEmptyList())
                {//注意数量
                    if (data.ProductSearch.ClassificationId.Count == 1 && CanData)
                    {
                        KeyId = $"{KeyId}_{data.ProductSearch.ClassificationId[0]}";//_分类[id] 
                        CanData = true;
                    }
                    else
                    {
                        CanData = false;
                    }


                }


                if (data.ProductSearch.CategoryItemId.IsNotEmptyList())
                {//注意数量
                    if (data.ProductSearch.CategoryItemId.Count == 1 && CanData)
                    {
                        KeyId = $"{KeyId}_{data.ProductSearch.CategoryItemId[0]}";//_款式[id] 
                        CanData = true;
                    }
                    else
                    {
                        CanData = false;
                    }


                }

                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())
                {//注意数量
                    if (data.ProductSearch.GoldTypeItemId.Count == 1 && CanData)
                    {
                        KeyId = $"{KeyId}_{data.ProductSearch.GoldTypeItemId[0]}";//_材质[id] 
                        CanData = true;
                    }
                    else
                    {
                        CanData = false;
                    }


                }

                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                {
                    // Any tag filter, even a single one, makes the request uncacheable.
                    CanData = false;
                }

                // This helper is built from the same client field and is reused for specials, the
                // role mark and the gold price.
                var zj = new ZJCommonInfo(client);

                //专题主键
                List<SpecialDetailsEntity> specialDetailsEntities=null;
                if (data.ProductSearch.SpecialTypeId.IsNotEmptyList())
                {
                     // Only the first special id is looked up.
                     specialDetailsEntities = zj.GetSpecialDetails(new { SpecialId = data.ProductSearch.SpecialTypeId.FirstOrDefault() }.ToJson()).ToList();

                    if (!specialDetailsEntities.IsNotEmptyList())
                    {
                        result.Data = new List<ResProductList>();
                        result.Code = EnumCode.成功;
                        result.Msg = "暂无数据";
                        // A special that has no detail rows ends the call with an empty success
                        // instead of an unfiltered search.
                        return result;
                    }

                    // The search is narrowed to the special's product ids, while the key built
                    // above still reflects whatever ProductId the caller sent.
                    data.ProductSearch.ProductId = specialDetailsEntities?.Select(t => t.DataId).ToList();//专题关联id


                    if (CanData)
                    {
                        // The special id is appended only while the request is still cacheable.
                        KeyId = $"{KeyId}_{data.ProductSearch.SpecialTypeId[0]}";//_专题id 
                        CanData = true;
                    }

                }

                //产品属性
                if (data.ProductSearch.ProductTopId.IsNotEmptyList())
                {
                    if (CanData)
                    {
                        // The first product-top id is added to the key while caching is still
                        // allowed.
                        KeyId = $"{KeyId}_{data.ProductSearch.ProductTopId[0]}";//_产品属性 
                        CanData = true;
                    }


                }

                if (reqProductTops != null && reqProductTops.ProductTopId.IsNotEmpty())
                {
                    // The separate reqProductTops argument replaces the search's ProductTopId with
                    // a single-item list, so the key can carry both the earlier id and this one.
                    data.ProductSearch.ProductTopId = new List<string>() { reqProductTops.ProductTopId};
                    if (CanData)
                    {
                        KeyId = $"{KeyId}_{reqProductTops.ProductTopId}";//_产品属性 
                        CanData = true;
                    }


                }

                //商品收藏
                List<CustomerCollectionEntity> customerCollections = null;
                if (data.ProductSearch.CollectorId.IsNotEmpty())
                {
                    // The collector's collection records become the product filter.
                    customerCollections = new StoreCustomerCollectionBLL().GetWcfPageList(new { UserId = data.ProductSearch.CollectorId }.ToJson()).ToList();

                    if (!customerCollections.IsNotEmptyList())
                    {
                        result.Data = new List<ResProductList>();
                        result.Code = EnumCode.成功;
                        result.Msg = "暂无数据";
                        // A collector with no collection records gets an empty success.
                        return result;
                    }

                    // The product filter is replaced with the collected product ids. These records
                    // are kept so the output can be reordered by collection time later.
                    data.ProductSearch.ProductId = customerCollections.Select(t => t.ProductId).ToList();//收藏关联id

                    if (CanData)
                    {
                        // The number of collection records is part of the key, so adding or
                        // removing a collection changes it; for example, a collector "u1" with 3
                        // records appends "_u1_3".
                        KeyId = $"{KeyId}_{data.ProductSearch.CollectorId}" + string.Format("_{0}", customerCollections.Count());//_收藏者[id] 
                        CanData = true;
                    }


                }


                // Only the first five pages are cacheable. The key uses the request's page, rows,
                // Sidx and Sord, not the rewritten sort string, so page 6 or later always goes to
                // the database.
                if (data.Pagination != null && data.Pagination.Page <= 5 && CanData)//缓存前5页数据
                {
                    KeyId = $"{KeyId}_{data.Pagination.Page}_{data.Pagination.Rows}_{data.Pagination.Sidx}_{data.Pagination.Sord}";//_哪页_多少页_排序_升降序 
                    CanData = true;
                }
                else
                {
                    CanData = false;
                }


                if (browseProduct.IsNotEmpty())
                {
                    // Browse-history requests never use the main product cache.
                    CanData = false;
                }


                //搜索关键字，暂不走缓存
                if (!data.ProductSearch.SearchString.IsEmpty()
                    || data.ProductSearch.GoldWeightStart != 0
                    || data.ProductSearch.GoldWeightEnd != 0
                    || !data.ProductSearch.SizeStrStart.ToInt().IsEmpty()
                    || !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty()
                    && CanData)
                {
                    // A search keyword, a gold-weight bound or a size bound also switches caching
                    // off.
                    CanData = false;
                }

                //先取缓存数据
                if (CanData)
                {
                    var cacheValue = redisCache.GetCache<ResListEntity<List<ResProductList>>>(KeyId);
                    // A cached entry is used only when it has records, so a cached empty result is
                    // ignored and the query runs again.
                    if (cacheValue != null && cacheValue.RecordCount > 0)
                    {
                        result = cacheValue;
                        return result;
                    }
                }

                // CustomerId is set after the cache check. The key relies on CustomerEnCode
                // instead.
                data.ProductSearch.CustomerId = DataUser.CustomerId;
                //获取客户信息
                var customerinfo = dataService.GetAccountInfo(DataUser.CustomerId);

                if (customerinfo == null)
                {
                    // Without the account record the later price conversion cannot run, so the
                    // call stops here with an error.
                    result.Code = EnumCode.错误;
                    result.Msg = "客户信息获取失败！";
                    return result;
                }


                SearchExpendModel searchExpend = new SearchExpendModel();
                var resListProduct = new List<ResProductList>();

                // This branch turns the visitor's browse history into the product filter and takes
                // its paging from that history.
                if (browseProduct.IsNotEmpty())
                {

                    browseProduct.CustomerId = DataUser.CustomerId;

                    // Browse history has its own key per customer, extended below by category,
                    // visitor and page.
                    var KeyId_browse = $"ToolWcfService_ZJDataInfoV2_BrowseProductList_{DataUser.CustomerId}";

                    bool CanData_browse = true;

                    StringBuilder sbSql = new StringBuilder();

                    List<ResBrowseHistory> resBrowseHistorys = new List<ResBrowseHistory>();

                    if (data.CustomerId.IsNotEmpty())
                    {
                        sbSql.Append($" and  b.CustomerId='{data.CustomerId}' ");

                    }

                    if (browseProduct.Category ==null || !"1,2".Contains(browseProduct.Category.ToString()))
                    {
                        // Any category other than 1 or 2, including none, is treated as 1.
                        browseProduct.Category = 1;
                    }

                    KeyId_browse = $"{KeyId_browse}_{browseProduct.Category}";

                    if (browseProduct.Category ==1)
                    {
                        sbSql.Append($"\n and  b.Category={browseProduct.Category} ");

                        if (!browseProduct.VisitorId.IsEmpty())
                        {
                            sbSql.Append($"\n and  b.StoreCustomerId='{browseProduct.VisitorId}' ");

                            KeyId_browse = $"{KeyId_browse}_{browseProduct.VisitorId}";
                        }
                    }
                    else if (browseProduct.Category == 2)
                    {
                        sbSql.Append($"\n and  b.Category={browseProduct.Category} and isnull(b.WechatId,'')!='' ");//微信分享的临时客户编码类型为null

                        if (!browseProduct.VisitorId.IsEmpty())
                        {
                            sbSql.Append($"\n and b.WechatId ='{browseProduct.VisitorId}' ");

                            KeyId_browse = $"{KeyId_browse}_{browseProduct.VisitorId}";
                        }
                    }



                    if (browseProduct.StartDate.IsNotEmpty() && browseProduct.EndDate.IsNotEmpty())
                    {
                        sbSql.Append($"\n and  b.CreateDate<'{browseProduct.EndDate.ToDate():yyyy-MM-dd}' and b.CreateDate>'{browseProduct.StartDate.ToDate():yyyy-MM-dd}' ");
                    }
                    else if (!browseProduct.DateType.IsEmpty())
                    {

                        DateTime sdt = DateTime.Now;
                        sdt = sdt.AddDays(-6);
                        DateTime MinTime = sdt.ToString("yyyy-MM-dd").ToDate();

                        // A DateType below 2, such as 1, turns off caching of the browse history.
                        if (browseProduct.DateType < 2)
                        {
                            CanData_browse = false;
                        }

                        switch (browseProduct.DateType)
                        {
                            case 1:
                                sdt = DateTime.Now;
                                MinTime = sdt.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 2:
                                sdt = DateTime.Now;
                                sdt = sdt.AddDays(-6);
                                MinTime = sdt.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 3:
                                sdt = DateTime.Now;
                                sdt = sdt.AddMonths(-1);
                                sdt = sdt.AddDays(1);
                                MinTime = sdt.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 4:
                                sdt = DateTime.Now;
                                sdt = sdt.AddMonths(-6);
                                sdt = sdt.AddDays(1);
                                MinTime = sdt.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 5:
                                sdt = DateTime.Now;
                                sdt = sdt.AddMonths(-12);
                                sdt = sdt.AddDays(1);
                                MinTime = sdt.ToString("yyyy-MM-dd").ToDate();
                                break;

                        }


                        sbSql.Append($"\n and  b.CreateDate<=GETDATE() and b.CreateDate>'{MinTime.ToString("yyyy-MM-dd HH:mm:ss")}' ");
                    }


                    Learun.Util.Pagination browsePagination = null;

                    {
                        // Browse history is cached only for the first five pages, and the same
                        // request pagination values go into its key.
                        if (data.Pagination != null && data.Pagination.Page <= 5 && CanData_browse)//缓存前5页数据
                        {
                            KeyId_browse = $"{KeyId_browse}_{data.Pagination.Page}_{data.Pagination.Rows}_{data.Pagination.Sidx}_{data.Pagination.Sord}";//_哪页_多少页_排序_升降序 
                            CanData_browse = true;
                        }
                        else
                        {
                            CanData_browse = false;
                        }

                        var cacheValue_browse = CanData_browse ? redisCache.GetCache<List<ResBrowseHistory>>(KeyId_browse) : null;

                         // The history list and its pagination are cached under paired keys. When
                         // the pagination is not cached, it is converted from the request.
                         browsePagination = CanData_browse ? redisCache.GetCache<Learun.Util.Pagination>($"{KeyId_browse}_page") : null;
                        if (browsePagination.IsEmpty())
                        {
                            browsePagination = Common.ConvertObject.ComparePage(data.Pagination);
                        }
                       

                        if (cacheValue_browse.IsNotEmptyList())
                        {
                            resBrowseHistorys = cacheValue_browse;
                        }
                        else
                        {
                            // The history query is given browsePagination. The records and page
                            // copied from it further down are what the response reports.
                            resBrowseHistorys = new CustomerApiLogBLL().GetConsumerBrowseHistory(browseProduct, browsePagination).ToList();

                            //缓存数据
                            if (CanData_browse && resBrowseHistorys.IsNotEmptyList())
                            {
                                // The list and its pagination are written together, for
                                // DataExpireTime minutes, and only when the list has rows, so the
                                // two keys stay in step.
                                redisCache.WriteCache(resBrowseHistorys, KeyId_browse, DateTime.Now.AddMinutes(DataExpireTime));
                                redisCache.WriteCache(browsePagination, $"{KeyId_browse}_page", DateTime.Now.AddMinutes(DataExpireTime));
                            }
                        }
                    }


                    if (resBrowseHistorys.IsNotEmptyList())
                    {
                        // The history query has already applied paging, so the product query is
                        // reset to page 1 and limited to this page's ids.
                        pagination.page = 1;
                        data.ProductSearch.ProductId = resBrowseHistorys.Select(t => t.ProductId).ToList();
                    }
                    else
                    {
                        // An empty history page returns success with no rows.
                        result.Code = EnumCode.成功;
                        result.Msg = "查无数据";
                        result.Data = new List<ResProductList>();
                        return result;
                    }

                    resListProduct = dataService.GetProductList(pagination, data.ProductSearch).ToList();

                    if (resListProduct.IsNotEmptyList())
                    {
                        foreach (var item in resListProduct)
                        {
                            var model = resBrowseHistorys.FirstOrDefault(t => t.ProductId == item.ProductId);
                            if (model.IsNotEmpty())
                            {
                                // Each product's CreateDate is replaced by the time it was
                                // browsed, taken from the first matching history row.
                                item.CreateDate = model.CreateDate;
                            }
                        }
                    }

                    // The total and page number reported come from the history paging, not from
                    // the product query.
                    pagination.records = browsePagination.records;
                    pagination.page = browsePagination.page;

                }
                else
                {
                    // The customer role mark for the "Four9ToThree9Mark" channel is read as a
                    // boolean and passed into the search as 1 or 0.
                    searchExpend.Four9ToThree9Mark = zj.GetCustomerRoleMark(new ReqCustomerRole()
                    {
                        ChannelId = "Four9ToThree9Mark",
                    }).Data.ToBool();

                    data.ProductSearch.Four9ToThree9Mark = searchExpend.Four9ToThree9Mark ? 1 : 0;

                    // The normal path fills pagination.records through this query, and that value
                    // becomes RecordCount.
                    resListProduct = dataService.GetProductList(pagination, data.ProductSearch).ToList();
                }

                //无数据返回提示
                if (!resListProduct.IsNotEmptyList())
                {
                    // No rows from either path gives a success result with an empty list and a
                    // message.
                    result.Data = new List<ResProductList>();
                    result.Code = EnumCode.成功;
                    result.Msg = "暂无数据";
                    return result;
                }

                //Customerinfo 参数传递客户信息缓存提升效率
                customerinfo.PlusMark =2;//没有会员概念


                //通过接口获取基准金价
                var goldData = zj.GetBaseGoldPrice(null).Data;

                // The conversion combines the raw rows with the device, the base gold price, the
                // customer record and the search extras.
                var listProduct = OwnDataConvertV2.ResProductList(resListProduct, DeviceEn, goldData, null, customerinfo, searchExpend);


                //获取闪购活动
                var flashSaleList = new ActivityInfo(client).GetFlashSaleInfo(listProduct.Select(n => n.ProductId));

                // A flash-sale product shows the sale's PriceValue as its price, and its
                // gold-weight range and extra fee are zeroed so no weight-based price remains.
                if (flashSaleList?.Count>0)
                {
                    foreach (var item in listProduct)
                    {
                        if (flashSaleList.Any(n=>n.ProductId== item.ProductId))
                        {
                            var model= flashSaleList.Where(n => n.ProductId == item.ProductId).FirstOrDefault();
                            item.SellPrice = Convert.ToDouble(model.PriceValue);
                            item.MinGoldWeight = 0;
                            item.MaxGoldWeight = 0;
                            item.SaleOtherFeePrice = 0;

                        }
                    }


                }

                // Collection listings are reordered by collection time, newest first. Only
                // collected products that came back from the query are kept, and the SellPrice
                // resort does not apply to them.
                if (customerCollections.IsNotEmptyList())
                {
                    List<ResProductList> customerCols = new List<ResProductList>();

                    var productIds=listProduct.Select(t=>t.ProductId);

                    var customerCol = customerCollections.Where(t => productIds.Contains(t.ProductId)).OrderByDescending(t=>t.CreateDate);

                    foreach (var item in customerCol)
                    {
                        var products = listProduct.FirstOrDefault(t => t.ProductId == item.ProductId);
                        customerCols.Add(products);
                    }

                    listProduct = customerCols;
                }
                else
                {




                    //同一分钟，18:30加页返回结果不一样，sql order by 不确定因素 2023-08-09
                    if (pagination.sord.ToLower().Contains("asc") && pagination.sidx.Contains("SellPrice"))//数据库未实现升降序
                    {
                        // The sort happens in memory on the current page only, using the converted
                        // SellPrice.
                        listProduct = listProduct.OrderBy(x => x.SellPrice).ToList();
                    }
                    else if (pagination.sord.ToLower().Contains("desc") && pagination.sidx.Contains("SellPrice"))
                    {
                        listProduct = listProduct.OrderByDescending(x => x.SellPrice).ToList();

                    }




                }


               
                result.Data = listProduct;
                // RecordCount is the total from the query or from the browse-history paging, not
                // the length of this page.
                result.RecordCount = pagination.records;
                result.Msg = "获取成功";



                //限制数据5页(期望第一次的数据)，返回，避免慢查询或者恶意访问
                if (CanData && listProduct.IsNotEmptyList())
                {
                    // Only cacheable requests with rows are stored, for LongDataExpireTime
                    // minutes, under the key built above.
                    redisCache.WriteCache(result, KeyId, DateTime.Now.AddMinutes(LongDataExpireTime));
                }

            }
            catch (Exception ex)
            {
                // The error keeps the original message, adds the request serialized as JSON, and
                // is tagged with this method's name.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }


            // Normal completion returns the filled envelope, and the catch path returns it after
            // it has been marked as an error.
            return result;
        }

    }
}
