/*
 * Builds the list of filter options a client can apply to the inlay product list, derived from
 * grouped product rows and stock-size rows returned by the data service. These options cover
 * category, gold features, gold purity, gold weight, category items, tag groups, main stone,
 * color, clarity and size. The method first folds each single-valued filter into a Redis cache
 * key, and it turns caching off as soon as a filter holds several values or a free-text or range
 * search is present. It then tries three caches in turn: the finished condition list, the grouped
 * product rows and the stock-size rows, each under a key derived from the same base. Along the way
 * it reads and may overwrite the shared client field, and it uses the shared redisCache and
 * dataService members.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Factory;
using Learun.Cache.Redis;
using Learun.Loger;
using Learun.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2
    {


        /// <summary>
        /// 获取镶嵌品列表筛选条件列表
        /// </summary>
        /// <param name="Client"></param>
        /// <param name="data">请求数据</param>
        /// <returns></returns>
        public ResEntity<ResProductListConditionModel> GetInlayProductConditionModel(ReqInlayProductCondition data, RequestHead<ClientEntity> Client = null)
        {
            // The response starts from Create(). Early returns and the catch block fill in its
            // code and message, but the normal path only sets Data, so the code and message stay
            // whatever Create() gave.
            ResEntity<ResProductListConditionModel> res = new ResEntity<ResProductListConditionModel>().Create();
            // A caller-supplied header replaces the shared client field, so every later
            // TjCommon.GetUser and ZJCommonInfo call in this request uses it; with null the field
            // keeps its earlier value.
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // A missing request or search object is replaced by an empty one so that the many
                // ProductSearch reads below cannot hit null.
                if (data.IsEmpty()) data = new ReqInlayProductCondition();
                if (data.ProductSearch.IsEmpty()) data.ProductSearch = new InlayProductSearch();
                // The customer id comes from the current user rather than from the request, so
                // data-service queries are scoped to that customer whatever the client sends.
                data.ProductSearch.CustomerId = TjCommon.GetUser(client).CustomerId;
                #region 缓存Key:查询多重查询缓存所有商品组下所有统计数据
                // ImportPara governs both reading and writing of all three caches; it starts true
                // and turns false once a filter cannot be represented in the key.
                string cacheKey = "";//查询多重查询缓存所有商品组下所有统计数据
                var ImportPara = true;//是否可以存入，查询
                var cliTitle = TjCommon.GetUser(client);
                // The base key ends with the customer's encode, so customers never share cached
                // entries; for example, encode "C01" gives
                // "ToolWcfService_ZJDataInfoV2_GetInlayProductConditionModel_C01".
                cacheKey = "ToolWcfService_ZJDataInfoV2_GetInlayProductConditionModel_" + cliTitle.CustomerEnCode; ;//基础缓存Key
                if (data.ProductSearch == null)
                {
                    ImportPara = true;
                }
                // Every list filter below follows one rule: a single value is appended with an
                // underscore, several values turn caching off, and once caching is off later list
                // filters leave the key alone. Example: ProductId ["P1"] with CategoryId ["A","B"]
                // appends "_P1", then sets ImportPara false.
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ProductId.Count == 1 && ImportPara)
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.ProductId[0];
                        ImportPara = true;
                    }
                    else
                    {
                        ImportPara = false;
                    }
                }
                // Price mechanisms, categories, category items and the following lists are checked
                // in a fixed order, so the order of parts in the key is always the same for the
                // same filters.
                if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() && ImportPara)
                {
                    if (data.ProductSearch.PriceMechanismIds.Count == 1 && ImportPara)
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.PriceMechanismIds[0];
                        ImportPara = true;
                    }
                    else
                    {
                        ImportPara = false;
                    }
                }
                if (data.ProductSearch.CategoryId.IsNotEmptyList() && ImportPara)
                {
                    if (data.ProductSearch.CategoryId.Count == 1 && ImportPara)
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.CategoryId[0];
                        ImportPara = true;
                    }
                    else
                    {
                        ImportPara = false;
                    }
                }
                if (data.ProductSearch.ClassificationId.IsNotEmptyList() && ImportPara)
                {
                    if (data.ProductSearch.ClassificationId.Count == 1 && ImportPara)
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.ClassificationId[0];
                        ImportPara = true;
                    }
                    else
                    {
                        ImportPara = false;
                    }
                }
                if (data.ProductSearch.CategoryItemId.IsNotEmptyList() && ImportPara)
                {
                    if (data.ProductSearch.CategoryItemId.Count == 1 && ImportPara)
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.CategoryItemId[0];
                        ImportPara = true;
                    }
                    else
                    {
                        ImportPara = false;
                    }
                }
                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList() && ImportPara)
                {
                    if (data.ProductSearch.GoldTypeItemId.Count == 1 && ImportPara)
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.GoldTypeItemId[0];
                        ImportPara = true;
                    }
                    else
                    {
                        ImportPara = false;
                    }
                }
                if (data.ProductSearch.TagItemId.IsNotEmptyList() && ImportPara)
                {
                    if (data.ProductSearch.TagItemId.Count == 1 && ImportPara)
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.TagItemId[0];
                        ImportPara = true;
                    }
                    else
                    {
                        ImportPara = false;
                    }
                }
                // Stone weights are the one list allowed two values; one or two values are joined,
                // so [0.3, 0.5] appends "_0.3_0.5", while three or more turn caching off.
                if (data.ProductSearch.StoneWeights.IsNotEmptyList() && ImportPara)
                {
                    if ((data.ProductSearch.StoneWeights.Count == 2 || data.ProductSearch.StoneWeights.Count == 1) && ImportPara)
                    {
                        cacheKey = cacheKey + "_" + string.Join("_", data.ProductSearch.StoneWeights);
                        ImportPara = true;
                    }
                    else
                    {
                        ImportPara = false;
                    }
                }
                // The main-stone mark is appended as a plain string and never turns caching off.
                if (data.ProductSearch.MainStoneMark.IsNotEmpty() && ImportPara)
                {
                    cacheKey = cacheKey + "_" + data.ProductSearch.MainStoneMark;
                }
                #endregion

                #region 处理：固定专场
                // Built from the client chosen above, so special details are read for that same
                // user.
                ZJCommonInfo winChatCommon = new ZJCommonInfo(client);
                List<SpecialDetailsEntity> specialDetail = null;
                //固定专场
                if (data.ProductSearch.SpecialTypeId.IsNotEmptyList())
                {
                    // Only the first special type id is used, and its configured detail rows
                    // supply the product ids for this search.
                    specialDetail = winChatCommon.GetSpecialDetails(new { SpecialTypeId = data.ProductSearch.SpecialTypeId.FirstOrDefault() }.ToJson()).ToList();
                    // An empty configuration ends the request early with a success code and a
                    // no-data message, without reading or writing any cache.
                    if (!specialDetail.IsNotEmptyList())//找不到配置清单
                    {
                        res.Code = EnumCode.成功;
                        res.Msg = "暂无数据";
                        return res;
                    }
                    // The request's product id filter is overwritten by the special's DataIds, so
                    // data-service queries see only those products; the key already holds the
                    // request's own ProductId part from above.
                    data.ProductSearch.ProductId = specialDetail?.Select(t => t.DataId).ToList();
                    if (ImportPara)
                    {
                        // The special type id joins the key only while caching is still allowed.
                        cacheKey = cacheKey + "_" + data.ProductSearch.SpecialTypeId[0];
                        ImportPara = true;
                    }
                }
                //固定专场-商品趋势
                if (data.ProductSearch.ProductTopId.IsNotEmptyList())
                {
                    // The top-list id only extends the key here; it reaches the data service
                    // inside ProductSearch.
                    if (ImportPara)
                    {
                        cacheKey = cacheKey + "_" + data.ProductSearch.ProductTopId[0];
                        ImportPara = true;
                    }
                }
                #endregion

                #region 处理：我的收藏和我的分享
                //采集商品列表
                List<CustomerCollectionEntity> customerCollectionList = null;
                //获取采集商品
                if (data.ProductSearch.CollectorId.IsNotEmpty())
                {
                    // Collection rows for the collector are fetched and, like a special, replace
                    // the product id filter; if none are found the request ends early with a
                    // success code and no data.
                    customerCollectionList = new StoreCustomerCollectionBLL().GetWcfPageList(new { data.ProductSearch.CollectorId }.ToJson()).ToList();
                    if (!customerCollectionList.IsNotEmptyList())//找不到配置清单
                    {
                        res.Code = EnumCode.成功;
                        res.Msg = "暂无数据";
                        return res;
                    }
                    data.ProductSearch.ProductId = customerCollectionList.Select(t => t.ProductId).ToList();
                    if (ImportPara)
                    {
                        // The key gets the collector id plus the number of collected entries. For
                        // example, collector "U9" with 3 entries appends "_U9_3", so adding or
                        // removing an item leads to a new key.
                        cacheKey = cacheKey + "_" + data.ProductSearch.CollectorId + string.Format("_{0}", customerCollectionList.Count());
                        ImportPara = true;
                    }
                }
                #endregion

                #region 处理：多重搜索
                // Free text, a non-zero gold weight bound, or a size bound whose int conversion is
                // not empty makes the result too specific to cache. Whichever of these holds,
                // ImportPara ends false, because the last operand only matters while it is still
                // true.
                if (!data.ProductSearch.SearchString.IsEmpty() ||
                    data.ProductSearch.GoldWeightStart != 0 ||
                    data.ProductSearch.GoldWeightEnd != 0 ||
                    !(data.ProductSearch.SizeStrStart.ToInt()).IsEmpty() ||
                    !(data.ProductSearch.SizeStrEnd.ToInt()).IsEmpty() &&
                    ImportPara)
                {
                    ImportPara = false;
                }

                #endregion

                #region 如果有钻石款式条件缓存查询数据
                //1.1查询缓存
                if (data.ProductSearch.HideKeys != null)
                {
                    // Hidden keys are serialized into the key because they change which conditions
                    // come back; this is appended even when caching is already off.
                    cacheKey = cacheKey + "_" + data.ProductSearch.HideKeys.ToJson();
                }
                // With caching off no read is made. A cached list counts only when it is
                // non-empty, and a hit is returned at once, skipping both data-service queries.
                var result = ImportPara ? redisCache.GetCache<List<ProductListConditionModel>>(cacheKey) : null;
                ResProductListConditionModel SearchConditioProduct = new ResProductListConditionModel();
                if (result.IsNotEmptyList())
                {
                    SearchConditioProduct.WinProductListConditionItems = result;
                    res.Data = SearchConditioProduct;
                    res.Code = EnumCode.成功;
                    res.Msg = "请求成功！";
                    return res;
                }
                #endregion

                #region 获取镶嵌品列表分组数据
                //2.1查询缓存
                string polycentricKey = cacheKey.Replace("GetInlayProductConditionModel_", "GetInlayProductConditionModel_ResProductGroupModel_");

                // The grouped-rows key is the condition key with "ResProductGroupModel_" inserted
                // after the method name, as in
                // "..._GetInlayProductConditionModel_ResProductGroupModel_C01_P1", so it shares
                // every filter part.
                var resultV2 = ImportPara ? redisCache.GetCache<List<ResProductGroupModel>>(polycentricKey) : null;
                //2.2无缓存、调获取镶嵌品列表分组数据Api接口
                if (!resultV2.IsNotEmptyList())
                {
                    // On a miss the data service returns grouped rows for the search. They are
                    // stored under LongDataExpireTime only when caching is on and rows came back,
                    // so an empty result is queried again next time.
                    resultV2 = dataService.GetProductGroupModels(data.ProductSearch).ToList();
                    if (ImportPara && resultV2.IsNotEmptyList())
                    {
                        redisCache.WriteCache(resultV2, polycentricKey, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }
                }
                #endregion

                #region 处理 根据分组数据计算筛选条件

                // sort goes up by one after each condition added, so Sort values follow the order
                // of the blocks below, starting at 1.
                List<ProductListConditionModel> ProductListConditionList = new List<ProductListConditionModel>();
                int sort = 1;
                if (resultV2.IsNotEmptyList())
                {
                    //过滤分类。如果选中分类，就不应该出现分类筛选项
                    if (!data.ProductSearch.CategoryId.IsNotEmptyList())
                    {
                        // The category option is skipped when a category is already selected. It
                        // is also skipped when HideKeys contains both TagItemId and
                        // CategoryItemId; hiding only one of the two still shows it.
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("TagItemId") || !data.ProductSearch.HideKeys.Contains("CategoryItemId"))
                        {
                            // Rows are grouped by category id and name, rows without an id are
                            // dropped, and ids are upper-cased. IsRefresh = 1 is set on this
                            // condition only.
                            var CategoryIdList = resultV2.GroupBy(g => new { g.CategoryId, g.CategoryName }).Where(w => w.Key.CategoryId.IsNotEmpty()).Select(s => new SearchItem { Id = s.Key.CategoryId.ToUpper(), Name = s.Key.CategoryName }).ToList();
                            if (CategoryIdList.IsNotEmptyList())
                            {
                                ProductListConditionList.Add(new ProductListConditionModel
                                {
                                    Title = "品类",
                                    SearchType = "Selectd",
                                    SearchKey = EnumSearchKey.CategoryId,
                                    SelectdItems = CategoryIdList,
                                    Sort = sort,
                                    IsRefresh = 1
                                }); sort++;
                            }
                        }
                    }
                    #region 金特色
                    // Each option block from here on is skipped when HideKeys names its key; a
                    // null HideKeys hides nothing.
                    if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("ClassificationId"))
                    {
                        // Gold-feature items are grouped by id and name, ordered by name, and
                        // given upper-cased ids; the option is added only when at least one item
                        // remains.
                        var ClassificationIdList = resultV2.GroupBy(g => new { g.ClassificationId, g.ClassificationName }).Where(w => w.Key.ClassificationId.IsNotEmpty()).OrderBy(t => t.Key.ClassificationName).Select(s => new SearchItem { Id = s.Key.ClassificationId.ToUpper(), Name = s.Key.ClassificationName })?.ToList();
                        if (ClassificationIdList.Count > 0)
                        {
                            ProductListConditionList.Add(new ProductListConditionModel
                            {
                                SearchType = "Selectd",
                                Title = "金特色",
                                SearchKey = EnumSearchKey.ClassificationId,
                                Sort = sort,
                                SelectdItems = ClassificationIdList
                            }); sort++;
                        }
                    }
                    #endregion
                    #region 金成色
                    if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("GoldTypeItemId"))
                    {
                        // Both id and name are upper-cased before Distinct, so gold purity values
                        // that differ only in case merge into one item, ordered by the upper-cased
                        // name.
                        var GoldTypeItemIdList = resultV2.Where(t => t.GoldTypeId.IsNotEmpty()).Select(s => new { Id = s.GoldTypeId.ToUpper(), Name = s.GoldTypeName.ToUpper() }).Distinct().GroupBy(g => new { g.Id, g.Name }).Select(s => new SearchItem { Id = s.Key.Id, Name = s.Key.Name }).OrderBy(t => t.Name).ToList();
                        if (GoldTypeItemIdList.Count > 0)
                        {
                            ProductListConditionList.Add(new ProductListConditionModel
                            {
                                SearchType = "Selectd",
                                Title = "金成色",
                                SearchKey = EnumSearchKey.GoldTypeItemId,
                                Sort = sort,
                                SelectdItems = GoldTypeItemIdList
                            }); sort++;
                        }
                    }
                    #endregion
                    #region 金重
                    // The gold weight range input is added whenever grouped rows exist, with no
                    // hide check; StartValue and EndVallue carry the request field names the
                    // client should fill.
                    ProductListConditionList.Add(new ProductListConditionModel
                    {
                        SearchKey = "GoldWeight",
                        SearchType = "Input",
                        Title = "金重",
                        Sort = sort,
                        InputItems = new SearchValue
                        {
                            StartValue = "GoldWeightStart",
                            EndVallue = "GoldWeightEnd",
                            InputType = "Double",
                        }
                    }); sort++;
                    #endregion

                    #region 分类
                    if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("CategoryItemId"))
                    {
                        // Category-item options are built the same way as gold features: grouped
                        // by id and name, ordered by name, with upper-cased ids.
                        var CategoryItemIdList = resultV2.GroupBy(g => new { g.CategoryItemId, g.CategoryItemName }).Where(w => w.Key.CategoryItemId.IsNotEmpty()).OrderBy(t => t.Key.CategoryItemName).Select(s => new SearchItem { Id = s.Key.CategoryItemId.ToUpper(), Name = s.Key.CategoryItemName }).ToList();
                        if (CategoryItemIdList.IsNotEmptyList())
                        {
                            ProductListConditionList.Add(new ProductListConditionModel
                            {
                                SearchType = "Selectd",
                                Title = "分类",
                                SearchKey = EnumSearchKey.CategoryItemId,
                                Sort = sort,
                                SelectdItems = CategoryItemIdList
                            }); sort++;
                        }
                    }
                    #endregion

                    #region 标签
                    if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("TagItemId"))
                    {
                        // One condition is added per tag, titled with the tag name, and all of
                        // them share SearchKey TagItemId. Each lists that tag's items with
                        // non-empty ids and is added even if that list is empty.
                        foreach (var tag in resultV2.GroupBy(g => new { g.TagId, g.TagName }).Where(w => w.Key.TagId.IsNotEmpty()).OrderBy(t => t.Key.TagName).ToList())
                        {
                            var TagItemId = resultV2.Where(w => w.TagId == tag.Key.TagId).GroupBy(g => new { g.TagItemId, g.TagItemName }).Where(w => w.Key.TagItemId.IsNotEmpty()).Select(s => new SearchItem { Id = s.Key.TagItemId.ToUpper(), Name = s.Key.TagItemName })?.ToList();
                            ProductListConditionList.Add(new ProductListConditionModel
                            {
                                SearchType = "Selectd",
                                SearchKey = EnumSearchKey.TagItemId,
                                Title = tag.Key.TagName,
                                Sort = sort,
                                SelectdItems = TagItemId
                            }); sort++;
                        }
                    }
                    #endregion
                    #region 尺寸规格参数
                    //2.1查询缓存
                    string StockKey = cacheKey.Replace("GetInlayProductConditionModel_", "GetInlayProductConditionModel_ProductStockSize_");
                    //3.2无缓存、调获取尺寸规格接口
                    var StockSizeresult = ImportPara ? redisCache.GetCache<List<ProductStockSizeEntity>>(StockKey) : null;
                    // Stock-size rows use their own key, the condition key with
                    // "ProductStockSize_" inserted, and are fetched and cached under the same
                    // rules as the grouped rows. They are only looked up when grouped rows exist.
                    if (!StockSizeresult.IsNotEmptyList())
                    {
                        StockSizeresult = dataService.GetProductStockSizes(data.ProductSearch).ToList();
                        if (ImportPara && StockSizeresult.IsNotEmptyList())
                        {
                            redisCache.WriteCache(StockSizeresult, StockKey, DateTime.Now.AddMinutes(LongDataExpireTime));
                        }
                    }

                    // With no stock-size rows, none of the stone, color, clarity or size options
                    // are produced.
                    if (StockSizeresult.IsNotEmptyList())
                    {
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("StoneWeights"))
                        {
                            //主石
                            var MstoneWList = StockSizeresult.Where(w => w.CategoryId == (int?)StockEntrys.主石克拉).GroupBy(g => new { g.ValueDec, g.StockName }).OrderBy(o => o.Key.ValueDec).Select(s => new SearchItem { Id = s.Key.ValueDec.Value.ToString("G0"), Name = s.Key.StockName }).ToList();
                            // Main-stone items come from rows in the main-stone carat stock
                            // category, grouped by value and name and ordered by value, with the
                            // "G0"-formatted value as id. A row with a null value throws and ends
                            // in the catch block.
                            if (MstoneWList.Count > 0)
                            {
                                ProductListConditionList.Add(new ProductListConditionModel
                                {
                                    SearchType = "Selectd",
                                    Title = "主石",
                                    SearchKey = EnumSearchKey.StoneWeights,
                                    Sort = sort,
                                    SelectdItems = MstoneWList
                                }); sort++;
                            }
                        }
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("Colors"))
                        {
                            //钻石颜色
                            var ColorsList = StockSizeresult.Where(w => w.CategoryId == (int?)StockEntrys.颜色).GroupBy(g => new { g.ValueStr, g.StockName }).Select(s => new SearchItem { Id = s.Key.ValueStr, Name = s.Key.StockName }).OrderBy(o => o.Name).ToList();
                            // Color items are grouped by string value and name, use the string
                            // value as id, and are ordered by name.
                            if (ColorsList.Count > 0)
                            {
                                ProductListConditionList.Add(new ProductListConditionModel
                                {
                                    SearchType = "Selectd",
                                    Title = "颜色",
                                    SearchKey = EnumSearchKey.Colors,
                                    Sort = sort,
                                    SelectdItems = ColorsList
                                }); sort++;
                            }
                        }
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("Claritys"))
                        {
                            var Claritys = StockSizeresult.Where(w => w.CategoryId == (int?)StockEntrys.净度).GroupBy(g => new { g.ValueStr, g.StockName }).Select(s => new SearchItem { Id = s.Key.ValueStr, Name = s.Key.StockName }).OrderBy(o => o.Name.GetSortCode()).ToList();
                            // Clarity items are ordered by the code GetSortCode gives for each
                            // name, not alphabetically.
                            if (Claritys.Count > 0)
                            {
                                ProductListConditionList.Add(new ProductListConditionModel
                                {
                                    SearchType = "Selectd",
                                    Title = "净度",
                                    SearchKey = EnumSearchKey.Claritys,
                                    Sort = sort,
                                    SelectdItems = Claritys
                                }); sort++;
                            }
                        }
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("StockSizes"))
                        {
                            //副钻重量
                            var StockSizeList = StockSizeresult.Where(w => w.CategoryId == (int?)StockEntrys.副钻克拉).GroupBy(g => new { g.ValueDec, g.StockName }).OrderBy(o => o.Key.ValueDec).Select(s => new SearchItem { Id = s.Key.ValueDec.Value.ToString("G0"), Name = data.ProductSearch.CategoryId.IsNotEmptyList() ? (data.ProductSearch.CategoryId.Exists(e => e == "00becac6-1526-4e55-86aa-056cc26cec6d") ? (s.Key.ValueDec.Value.ToString("G0") + "#") : s.Key.ValueDec.Value.ToString("G0")) : s.Key.ValueDec.Value.ToString("G0") ?? "" }).ToList();
                            // Size items use the "G0"-formatted value as id. The name gets a "#"
                            // suffix only when the selected categories include the fixed id
                            // compared above: value 12 gives name "12#", otherwise "12".
                            if (StockSizeList.Count > 0)
                            {
                                ProductListConditionList.Add(new ProductListConditionModel
                                {
                                    SearchType = "Selectd",
                                    Title = "尺寸",
                                    SearchKey = EnumSearchKey.StockSizes,
                                    Sort = sort,
                                    SelectdItems = StockSizeList
                                }); sort++;
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    // Without grouped rows, only the gold weight input is returned, with Sort 1.
                    ProductListConditionList.Add(new ProductListConditionModel
                    {
                        SearchKey = "GoldWeight",
                        SearchType = "Input",
                        Title = "金重",
                        Sort = sort,
                        InputItems = new SearchValue
                        {
                            StartValue = "GoldWeightStart",
                            EndVallue = "GoldWeightEnd",
                            InputType = "Double",
                        }
                    });
                }
                #endregion

                // Reached only on a cache miss; the computed list becomes the response data.
                SearchConditioProduct.WinProductListConditionItems = ProductListConditionList;
                res.Data = SearchConditioProduct;
                // The finished list is cached under DataExpireTime rather than LongDataExpireTime,
                // and only when caching is on and the list is non-empty.
                if (ImportPara && ProductListConditionList.IsNotEmptyList())
                {
                    //3存入缓存
                    redisCache.WriteCache(ProductListConditionList, cacheKey, DateTime.Now.AddMinutes(DataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null stock value or a service error, is reported through
                // res.Error with the message, the serialized request and this method's name.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }


    }
}
