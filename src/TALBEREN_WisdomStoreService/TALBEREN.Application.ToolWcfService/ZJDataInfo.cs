/*
 * Builds the filter groups shown for inlay products on the home gold page, scoped to the current
 * customer. It fills in a missing request, then builds a Redis key from the customer code and each
 * filter that has a single value. Caching is switched off when a filter has several values or when
 * a free-text, gold-weight or size bound is set. Special-zone and collection filters first replace
 * the product ids, and the method returns early with "暂无数据" when they find nothing. Product group
 * rows and stock size rows are read from the cache or from dataService, grouped into numbered
 * selectable groups, and a gold-weight input range is appended last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Util;


namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 获取赚金系统信息
    /// </summary>
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 首页金品页面-镶嵌更多商品,进行分组
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResProductListConditionModel> GetInlayProductConditionModel(ReqInlayProductCondition data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResProductListConditionModel> result = new ResEntity<ResProductListConditionModel>().Create();
            // A header passed in overwrites the class's shared client field, so the later
            // TjCommon.GetUser and ZJCommonInfo calls use this caller; with null, whatever the
            // field already held is used.
            if (Client != null)
            {
                client = Client;
            }
            try
            {

                // A null or empty request is replaced by defaults so the property reads below do
                // not throw; the catch block then serialises this filled-in request.
                if (data.IsEmpty())
                {
                    data = new ReqInlayProductCondition();
                }
                if (data.ProductSearch.IsEmpty())
                {
                    data.ProductSearch = new InlayProductSearch();
                }
                // The customer id always comes from the logged-in user and overwrites any value
                // the caller sent.
                data.ProductSearch.CustomerId = TjCommon.GetUser(client).CustomerId;
                var redisKey = "";
                //是否长期缓存
                var isAddRedis = true;
                var tjinfo = TjCommon.GetUser(client);
                // Starting every key with CustomerEnCode keeps each customer's cached groups
                // separate.
                redisKey = "ToolWcfService_ZJDataInfo_GetInlayProductConditionModel_" + tjinfo.CustomerEnCode;
                if (data.ProductSearch.IsEmpty())
                {
                    isAddRedis = true;
                }

                //产品id
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    // Only a lone product id can go into the key, e.g. ["P1"] appends "_P1"; two
                    // or more ids turn caching off for the rest of the method.
                    if (data.ProductSearch.ProductId.Count == 1 && isAddRedis == true)
                    {
                        redisKey += "_" + data.ProductSearch.ProductId[0];
                        isAddRedis = true;
                    }
                    else
                    {
                        isAddRedis = false;
                    }
                }
                //价格机制ID
                if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() && isAddRedis)
                {
                    if (data.ProductSearch.PriceMechanismIds.Count == 1 && isAddRedis)
                    {
                        redisKey += "_" + data.ProductSearch.PriceMechanismIds[0];
                        isAddRedis = true;
                    }
                    else
                    {
                        //关闭缓存
                        isAddRedis = false;
                    }
                }
                //类型
                if (data.ProductSearch.CategoryId.IsNotEmptyList() && isAddRedis)
                {
                    if (data.ProductSearch.CategoryId.Count == 1 && isAddRedis)
                    {
                        redisKey += "_" + data.ProductSearch.CategoryId[0];
                        isAddRedis = true;
                    }
                    else
                    {
                        //关闭缓存
                        isAddRedis = false;
                    }
                }
                //选择金特色ID
                if (data.ProductSearch.ClassificationId.IsNotEmptyList() && isAddRedis)
                {
                    if (data.ProductSearch.ClassificationId.Count == 1 && isAddRedis)
                    {
                        redisKey += "_" + data.ProductSearch.ClassificationId[0];
                        isAddRedis = true;
                    }
                    else
                    {
                        //关闭缓存
                        isAddRedis = false;
                    }
                }
                //选择类型ID
                if (data.ProductSearch.CategoryItemId.IsNotEmptyList() && isAddRedis)
                {
                    if (data.ProductSearch.CategoryItemId.Count == 1 && isAddRedis)
                    {
                        redisKey += "_" + data.ProductSearch.CategoryItemId[0];
                        isAddRedis = true;
                    }
                    else
                    {
                        //关闭缓存
                        isAddRedis = false;
                    }
                }
                //选择成色
                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList() && isAddRedis)
                {
                    if (data.ProductSearch.GoldTypeItemId.Count == 1 && isAddRedis)
                    {
                        redisKey += "_" + data.ProductSearch.GoldTypeItemId[0];
                        isAddRedis = true;
                    }
                    else
                    {
                        //关闭缓存
                        isAddRedis = false;
                    }
                }
                //标签
                if (data.ProductSearch.TagItemId.IsNotEmptyList() && isAddRedis)
                {
                    if (data.ProductSearch.TagItemId.Count == 1 && isAddRedis)
                    {
                        redisKey += "_" + data.ProductSearch.TagItemId[0];
                        isAddRedis = true;
                    }
                    else
                    {
                        //关闭缓存
                        isAddRedis = false;
                    }
                }
                //重量
                if (data.ProductSearch.StoneWeights.IsNotEmptyList() && isAddRedis)
                {
                    // A weight filter with one or two values (a bound or a range) stays cacheable,
                    // and its values are joined with "_", e.g. two values append
                    // "_{first}_{second}"; three or more turn caching off.
                    if ((data.ProductSearch.StoneWeights.Count == 2 || data.ProductSearch.StoneWeights.Count == 1) && isAddRedis)
                    {
                        redisKey += "_" + string.Join("_", data.ProductSearch.StoneWeights);
                        isAddRedis = true;
                    }
                    else
                    {
                        //关闭缓存
                        isAddRedis = false;
                    }
                }
                //选择镶嵌商品
                if (!data.ProductSearch.MainStoneMark.IsEmpty() && isAddRedis)
                {
                    redisKey += "_" + data.ProductSearch.MainStoneMark;
                }

                // Built on the shared client, so it sees the header chosen at the top of the
                // method.
                var commonInfo = new ZJCommonInfo(client);
                //专区商品筛选
                if (data.ProductSearch.SpecialTypeId.IsNotEmptyList())
                {
                    // Only the first SpecialTypeId is looked up, even if several are sent.
                    var specialDetails = commonInfo.GetSpecialDetails(new { SpecialTypeId = data.ProductSearch.SpecialTypeId.FirstOrDefault() }.ToJson(), null).ToList();
                    if (!specialDetails.IsNotEmptyList())
                    {
                        result.Code = EnumCode.成功;
                        result.Msg = "暂无数据";
                        return result;
                    }
                    // The zone's DataIds replace any ProductId the caller sent, including one that
                    // was already added to the key.
                    data.ProductSearch.ProductId = specialDetails?.Select(t => t.DataId).ToList();

                    if (isAddRedis)
                    {
                        redisKey += "_" + data.ProductSearch.SpecialTypeId[0];
                        isAddRedis = true;
                    }
                }

                //专区类别筛选
                if (data.ProductSearch.ProductTopId.IsNotEmptyList())
                {
                    if (isAddRedis)
                    {
                        redisKey += "_" + data.ProductSearch.ProductTopId[0];
                        isAddRedis = true;
                    }
                }

                //收藏条件
                if (data.ProductSearch.CollectorId.IsNotEmpty())
                {
                    var CustomerCollectionService = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreCustomerCollectionBLL().GetWcfPageList(new { data.ProductSearch.CollectorId }.ToJson(), null).ToList();
                    if (!CustomerCollectionService.IsNotEmptyList())
                    {
                        result.Code = EnumCode.成功;
                        result.Msg = "暂无数据";
                        return result;
                    }
                    data.ProductSearch.ProductId = CustomerCollectionService.Select(t => t.ProductId).ToList();
                    if (isAddRedis)
                    {
                        // The key also carries the number of collected items, e.g. collector C
                        // with 3 items appends "_C_3", so adding or removing an item leads to a
                        // different key.
                        redisKey += "_" + data.ProductSearch.CollectorId + string.Format("_{0}", CustomerCollectionService.Count());
                        isAddRedis = true;
                    }
                }


                /*官方关键词搜索&金重*/
                if (!data.ProductSearch.SearchString.IsEmpty() || data.ProductSearch.GoldWeightStart != 0 || data.ProductSearch.GoldWeightEnd != 0 || !data.ProductSearch.SizeStrStart.ToInt().IsEmpty() || !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty() && isAddRedis)
                {
                    isAddRedis = false;
                }
                // The finished condition list is looked up under redisKey whatever isAddRedis is,
                // and a non-empty hit is returned at once without querying data.
                var winProductListConditionItems = redisCache.GetCache<List<ProductListConditionModel>>(redisKey);
                var resProductListConditionModel = new ResProductListConditionModel();
                if (winProductListConditionItems.IsNotEmptyList())
                {
                    resProductListConditionModel.WinProductListConditionItems = winProductListConditionItems;
                    result.Data = resProductListConditionModel;
                    result.Code = EnumCode.成功;
                    result.Msg = "请求成功！";
                    return result;
                }
                // The group-row key is made by inserting a segment, e.g.
                // "…GetInlayProductConditionModel_AB12" becomes
                // "…GetInlayProductConditionModel_ResProductGroupModel_AB12".
                var redisResProductGroupModelkey = redisKey.Replace("GetInlayProductConditionModel_", "GetInlayProductConditionModel_ResProductGroupModel_");
                // The group-row cache is read only when caching is on; otherwise the null forces a
                // fresh query.
                var productGroupModels = isAddRedis ? redisCache.GetCache<List<ResProductGroupModel>>(redisResProductGroupModelkey) : null;
                if (!productGroupModels.IsNotEmptyList())
                {
                    // The rows are queried with the full ProductSearch, including ProductId as
                    // replaced by the zone or collection step.
                    productGroupModels = dataService.GetProductGroupModels(data.ProductSearch, null).ToList();
                    if (isAddRedis && productGroupModels.IsNotEmptyList())
                    {
                        // Only non-empty results are written, so an empty query is retried on the
                        // next call; entries expire LongDataExpireTime minutes from now.
                        redisCache.WriteCache(productGroupModels, redisResProductGroupModelkey, DateTime.Now.AddMinutes(LongDataExpireTime));
                    }
                }

                var winProductListConditionModel = new List<ProductListConditionModel>();
                // Sort numbers the groups in the order they are added, starting at 1; each added
                // group bumps it, so the gold-weight group is always last.
                int Sort = 1;
                if (productGroupModels.IsNotEmptyList())
                {


                    //获取品类信息
                    if (!data.ProductSearch.CategoryId.IsNotEmptyList())
                    {
                        // The group is skipped only when HideKeys holds both "TagItemId" and
                        // "CategoryItemId"; one of them alone still shows it.
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("TagItemId") || !data.ProductSearch.HideKeys.Contains("CategoryItemId"))
                        {
                            // Rows are grouped on the id and name pair, so one id with two names
                            // gives two items; ids are upper-cased, and only this group is marked
                            // IsRefresh = 1 and left unsorted.
                            var ClassificationItems = productGroupModels.GroupBy(g => new { g.CategoryId, g.CategoryName }).Where(w => w.Key.CategoryId.IsNotEmpty()).Select(s => new SearchItem { Id = s.Key.CategoryId.ToUpper(), Name = s.Key.CategoryName }).ToList();
                            if (ClassificationItems.IsNotEmptyList())
                            {
                                winProductListConditionModel.Add(new ProductListConditionModel { Title = "品类", SearchType = "Selectd", SearchKey = EnumSearchKey.CategoryId, SelectdItems = ClassificationItems, Sort = Sort, IsRefresh = 1 });
                                Sort++;
                            }
                        }
                    }

                    //获取金特色信息
                    if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("ClassificationId"))
                    {
                        // The same grouping runs on the gold-feature fields, but with items
                        // ordered by name.
                        var CollectionClassificationItems = productGroupModels.GroupBy(g => new { g.ClassificationId, g.ClassificationName }).Where(w => w.Key.ClassificationId.IsNotEmpty()).OrderBy(t => t.Key.ClassificationName).Select(s => new SearchItem { Id = s.Key.ClassificationId.ToUpper(), Name = s.Key.ClassificationName }).ToList();
                        if (CollectionClassificationItems.Count > 0)
                        {
                            winProductListConditionModel.Add(new ProductListConditionModel { SearchType = "Selectd", Title = "金特色", SearchKey = EnumSearchKey.ClassificationId, Sort = Sort, SelectdItems = CollectionClassificationItems });
                            Sort++;
                        }
                    }
                    //获取分类信息
                    if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("CategoryItemId"))
                    {
                        // Classification items follow the same id/name grouping with upper-cased
                        // ids, ordered by name.
                        var CategoryItems = productGroupModels.GroupBy(g => new { g.CategoryItemId, g.CategoryItemName }).Where(w => w.Key.CategoryItemId.IsNotEmpty()).OrderBy(t => t.Key.CategoryItemName).Select(s => new SearchItem { Id = s.Key.CategoryItemId.ToUpper(), Name = s.Key.CategoryItemName }).ToList();
                        if (CategoryItems.IsNotEmptyList())
                        {
                            winProductListConditionModel.Add(new ProductListConditionModel { SearchType = "Selectd", Title = "分类", SearchKey = EnumSearchKey.CategoryItemId, Sort = Sort, SelectdItems = CategoryItems });
                            Sort++;
                        }
                    }

                    //获取成色信息
                    if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("GoldTypeItemId"))
                    {
                        // Gold purity items come from GoldTypeId/GoldTypeName but are sent under
                        // the GoldTypeItemId search key.
                        var CategoryItemItems = productGroupModels.GroupBy(g => new { g.GoldTypeId, g.GoldTypeName }).Where(w => w.Key.GoldTypeId.IsNotEmpty()).OrderBy(t => t.Key.GoldTypeName).Select(s => new SearchItem { Id = s.Key.GoldTypeId.ToUpper(), Name = s.Key.GoldTypeName }).ToList();
                        if (CategoryItemItems.Count > 0)
                        {
                            winProductListConditionModel.Add(new ProductListConditionModel { SearchType = "Selectd", Title = "金成色", SearchKey = EnumSearchKey.GoldTypeItemId, Sort = Sort, SelectdItems = CategoryItemItems });
                            Sort++;
                        }
                    }

                    //获取标签信息
                    if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("TagItemId"))
                    {
                        // Tags are grouped first so that each tag becomes its own group, titled
                        // with the tag's name and ordered by it.
                        var TagItemId = productGroupModels.GroupBy(g => new { g.TagId, g.TagName }).Where(w => w.Key.TagId.IsNotEmpty()).OrderBy(t => t.Key.TagName).ToList();
                        foreach (var tag in TagItemId)
                        {
                            // Each tag's items are taken only from rows of that tag; a tag with no
                            // non-empty item ids still adds a group with an empty item list.
                            var tagItemIdInfo = productGroupModels.Where(w => w.TagId == tag.Key.TagId).GroupBy(g => new { g.TagItemId, g.TagItemName }).Where(w => w.Key.TagItemId.IsNotEmpty()).Select(s => new SearchItem { Id = s.Key.TagItemId.ToUpper(), Name = s.Key.TagItemName }).ToList();
                            winProductListConditionModel.Add(new ProductListConditionModel { SearchType = "Selectd", SearchKey = EnumSearchKey.TagItemId, Title = tag.Key.TagName, Sort = Sort, SelectdItems = tagItemIdInfo });
                            Sort++;
                        }
                    }

                    // Stock size rows use the same pattern as group rows: a key with an inserted
                    // "ProductStockSize_" segment, a read only when caching is on, and a write
                    // only when the result is non-empty.
                    var redisResProductStockSizeKey = redisKey.Replace("GetInlayProductConditionModel_", "GetInlayProductConditionModel_ProductStockSize_");
                    var productStockSizes = isAddRedis ? redisCache.GetCache<List<ProductStockSizeEntity>>(redisResProductStockSizeKey) : null;
                    if (!productStockSizes.IsNotEmptyList())
                    {
                        productStockSizes = dataService.GetProductStockSizes(data.ProductSearch).ToList();
                        if (isAddRedis && productStockSizes.IsNotEmptyList())
                        {
                            redisCache.WriteCache(productStockSizes, redisResProductStockSizeKey, DateTime.Now.AddMinutes(LongDataExpireTime));
                        }
                    }

                    // Stone weight, colour, clarity and size groups come only from stock size
                    // rows, so none of them appear when there are none.
                    if (productStockSizes.IsNotEmptyList())
                    {
                        //主镶嵌石获取石重信息
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("StoneWeights"))
                        {
                            // Main-stone weights are grouped by value and name and ordered by the
                            // numeric value; every matching row needs a ValueDec, because .Value
                            // is read, and the Id is that value formatted with "G0".
                            var sizelist = productStockSizes.Where(w => w.CategoryId == (short)TalberenDicTypeEnum.主石).GroupBy(g => new { g.ValueDec, g.StockName }).OrderBy(o => o.Key.ValueDec).Select(s => new SearchItem { Id = s.Key.ValueDec.Value.ToString("G0"), Name = s.Key.StockName }).ToList();
                            if (sizelist.Count > 0)
                            {
                                winProductListConditionModel.Add(new ProductListConditionModel { SearchType = "Selectd", Title = "主石", SearchKey = EnumSearchKey.StoneWeights, Sort = Sort, SelectdItems = sizelist });
                                Sort++;
                            }

                        }
                        //主镶嵌石获取颜色信息
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("Colors"))
                        {
                            // Colour items use the text value as Id and are ordered by display
                            // name.
                            var stockcolorlist = productStockSizes.Where(w => w.CategoryId == (short)TalberenDicTypeEnum.颜色).GroupBy(g => new { g.ValueStr, g.StockName }).Select(s => new SearchItem { Id = s.Key.ValueStr, Name = s.Key.StockName }).OrderBy(o => o.Name).ToList();
                            if (stockcolorlist.Count > 0)
                            {
                                winProductListConditionModel.Add(new ProductListConditionModel { SearchType = "Selectd", Title = "颜色", SearchKey = EnumSearchKey.Colors, Sort = Sort, SelectdItems = stockcolorlist });
                                Sort++;
                            }
                        }
                        //主镶嵌石获取净度信息
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("Claritys"))
                        {
                            // Clarity items are ordered by the code that ClaritysSort.GetSortCode
                            // gives each name, not alphabetically.
                            var stockclaritylist = productStockSizes.Where(w => w.CategoryId == (short)TalberenDicTypeEnum.净度).GroupBy(g => new { g.ValueStr, g.StockName }).Select(s => new SearchItem { Id = s.Key.ValueStr, Name = s.Key.StockName }).OrderBy(o => ClaritysSort.GetSortCode(o.Name)).ToList();
                            if (stockclaritylist.Count > 0)
                            {
                                winProductListConditionModel.Add(new ProductListConditionModel { SearchType = "Selectd", Title = "净度", SearchKey = EnumSearchKey.Claritys, Sort = Sort, SelectdItems = stockclaritylist });
                                Sort++;
                            }
                        }
                        //主镶嵌石获取尺寸信息
                        if (data.ProductSearch.HideKeys == null || !data.ProductSearch.HideKeys.Contains("StockSizes"))
                        {
                            // Size names are the "G0"-formatted number, with "#" appended only
                            // when the request's CategoryId list contains that one fixed category
                            // id; otherwise the name equals the Id.
                            var stocksizelist = productStockSizes.Where(w => w.CategoryId == (short)TalberenDicTypeEnum.尺寸).GroupBy(g => new { g.ValueDec, g.StockName }).OrderBy(o => o.Key.ValueDec).Select(s => new SearchItem { Id = s.Key.ValueDec.Value.ToString("G0"), Name = data.ProductSearch.CategoryId.IsNotEmptyList() ? (data.ProductSearch.CategoryId.Exists(e => e == "00becac6-1526-4e55-86aa-056cc26cec6d") ? s.Key.ValueDec.Value.ToString("G0") + "#" : s.Key.ValueDec.Value.ToString("G0")) : s.Key.ValueDec.Value.ToString("G0") }).ToList();
                            if (stocksizelist.Count > 0)
                            {
                                winProductListConditionModel.Add(new ProductListConditionModel { SearchType = "Selectd", Title = "尺寸", SearchKey = EnumSearchKey.StockSizes, Sort = Sort, SelectdItems = stocksizelist });
                                Sort++;
                            }
                        }
                    }
                }

                //获取金重范围筛选
                winProductListConditionModel.Add(new ProductListConditionModel { SearchKey = "GoldWeight", SearchType = "Input", Title = "金重", Sort = Sort, InputItems = new SearchValue { StartValue = "GoldWeightStart", EndVallue = "GoldWeightEnd", InputType = "Double" } });
                Sort++;
                // The condition list built here is never written under redisKey in this method.
                resProductListConditionModel.WinProductListConditionItems = winProductListConditionModel;
                result.Data = resProductListConditionModel;

            }
            catch (Exception ex)
            {
                // The exception message is joined with the request JSON and passed to result.Error
                // with this method's name, so the caller gets an error result instead of an
                // exception.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
    }
}
