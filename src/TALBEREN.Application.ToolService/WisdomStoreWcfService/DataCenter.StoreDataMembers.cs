/*
 * Serves the store's customer, settings, catalog, product and stock queries. Catalog lists of
 * categories, classifications, gold types and tags come from the ERP data API. The "in search
 * results" variants run SearchProducts first and keep only entries whose IDs appear in the
 * matching rows. Product lists page and map those rows, and stock queries map ERP stocks to
 * StockEntity and filter them by product, barcode and style number. Collections, shop search
 * settings and stock expansions come from the WisdomStore database. A customer's own shop settings
 * take precedence over shared ones with the same PriceAddId.
 */
using evrador_Client_References.ICyteVexDataApiServiceReference;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using ErpCategoryEntity = zbs_Client_References.ICyteVexDataApiServiceReference.ErpCategoryEntity;
using ErpProductEntity = zbs_Client_References.ICyteVexDataApiServiceReference.ErpProductEntity;
using ErpStockEntity = zbs_Client_References.ICyteVexDataApiServiceReference.ErpStockEntity;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenter
    {
        /// <summary>
        /// 门店客户（按主键）
        /// </summary>
        public ClientCustomerMainEntity GetAccountInfo(string customerId)
        {
            // Passes enCode as null, so only CustomerId is matched; an empty customerId returns
            // null.
            return GetAccountInfo(customerId, null);
        }

        #region 客户
        /// <summary>
        /// 用户的收藏
        /// </summary>
        public List<CustomerCollectionEntity> GetCustomerCollections(string userId)
        {
            // Filters in the query itself rather than loading all collections.
            return Db().FindList<CustomerCollectionEntity>(t => t.UserId == userId).ToList();
        }
        #endregion

        #region 商城设置
        /// <summary>
        /// 客户的商城搜索设置，并补上客户没有的公共设置（公共设置的 CustomerId 为空）
        /// </summary>
        public List<ShopSearchSetting> GetShopSearchSetting(string queryJson)
        {
            // An empty queryJson gives no customer, so only the common settings are returned.
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            // The customer ID is accepted under CustomerId, customerId or Id, checked in that
            // order.
            string customerId = (query["CustomerId"] ?? query["customerId"] ?? query["Id"])?.ToString();
            var rows = Db().FindList<ClientShopSearchEntity>(t => true).ToList();
            // Every setting is loaded, and the customer's own rows are picked out in memory.
            var own = rows.Where(t => customerId.IsNotEmpty() && t.CustomerId == customerId).ToList();
            var ownIds = own.Select(t => t.PriceAddId).ToList();
            // A common setting, one with an empty CustomerId, is added only when the customer has
            // none with the same PriceAddId. For example, if the customer has A and the common
            // rows have A and B, the result is the customer's A followed by the common B.
            var common = rows.Where(t => t.CustomerId.IsEmpty() && !ownIds.Contains(t.PriceAddId));
            return own.Concat(common).Select(ToSetting).ToList();
        }

        /// <summary>
        /// 公共商城搜索设置
        /// </summary>
        public List<ShopSearchSetting> GetCommShopSearchSetting()
        {
            // Settings are loaded in full and filtered in memory.
            return Db().FindList<ClientShopSearchEntity>(t => true).Where(t => t.CustomerId.IsEmpty()).Select(ToSetting).ToList();
        }

        private static ShopSearchSetting ToSetting(ClientShopSearchEntity entity)
        {
            // ShopSearchSettingId is set from ShopSearchId before Mapper copies the rest.
            var setting = new ShopSearchSetting { ShopSearchSettingId = entity.ShopSearchId };
            Learun.Util.Extensions.Mapper(entity, ref setting);
            // GoldWeightList is parsed from the stored JSON only when there is some; otherwise it
            // keeps whatever Mapper left.
            if (entity.GoldWeightJson.IsNotEmpty())
            {
                setting.GoldWeightList = entity.GoldWeightJson.ToObject<List<GoldWeightItem>>();
            }
            return setting;
        }

        /// <summary>
        /// 客户所在品牌组是否固定了该价格体系
        /// </summary>
        public bool GetGroupConfigUser(string customerId, string priceAddId)
        {
            return new StoreGroupConfigBLL().IsUserEditConfig(customerId, 2, priceAddId);
        }
        #endregion

        #region 品类
        /// <summary>
        /// An empty ParentId becomes "0", and a missing SortCode becomes 0.
        /// </summary>
        private static List<CategoryModel> ToCategoryModels(IEnumerable<ErpCategoryEntity> rows)
        {
            return rows.Select(c => new CategoryModel
            {
                CategoryId = c.CategoryId,
                CategoryName = c.CategoryName,
                ParentId = c.ParentId.IsEmpty() ? "0" : c.ParentId,
                ImageUrl = c.ImageUrl,
                SortCode = c.SortCode ?? 0
            }).ToList();
        }

        /// <summary>
        /// 全部品类
        /// </summary>
        public IEnumerable<CategoryModel> GetCategoryModels()
        {
            return ToCategoryModels(Erp().Categories());
        }

        /// <summary>
        /// 金特色品类（ERP 分类）
        /// </summary>
        public IEnumerable<ClassificationModel> GetClassificationModels()
        {
            return Erp().Classifications().Select(c => new ClassificationModel
            {
                ClassificationId = c.ClassificationId,
                ClassificationName = c.ClassificationName,
                ImageUrl = c.ImageUrl,
                SortCode = c.SortCode ?? 0
            }).ToList();
        }

        /// <summary>
        /// 金料
        /// </summary>
        public IEnumerable<GoldTypeEntity> GetGoldTypes()
        {
            // Gold types are derived from the products, one per distinct GoldTypeId, named after
            // the first product that carries it. A gold type that no product uses is not listed.
            return Erp().Products().Where(p => p.GoldTypeId.IsNotEmpty()).GroupBy(p => p.GoldTypeId)
                .Select(g => new GoldTypeEntity { GoldTypeId = g.Key, GoldTypeName = g.First().GoldTypeName }).ToList();
        }

        #endregion

        /// <summary>
        /// 搜索结果中出现的品类
        /// </summary>
        public List<CategoryModel> GetCategoryList(ProductSearch search)
        {
            // Runs the full search, then keeps the catalog entries whose IDs appear among the
            // results.
            var ids = SearchProducts(search).Select(r => r.CategoryId).Distinct().ToList();
            // Categories are requested from the ERP by group name and filtered after mapping.
            // GetCategoryItemList filters before mapping, which gives the same entries.
            return ToCategoryModels(Erp().Categories("品类")).Where(c => ids.Contains(c.CategoryId)).ToList();
        }

        /// <summary>
        /// 搜索结果中出现的品类项（分组“品类项”）
        /// </summary>
        public List<CategoryModel> GetCategoryItemList(ProductSearch search)
        {
            var ids = SearchProducts(search).Select(r => r.CategoryItemId).Distinct().ToList();
            return ToCategoryModels(Erp().Categories("品类项").Where(c => ids.Contains(c.CategoryId)));
        }

        /// <summary>
        /// 搜索结果中出现的金特色品类
        /// </summary>
        public List<ResClassification> GetResClassificationList(ProductSearch search)
        {
            var ids = SearchProducts(search).Select(r => r.ClassificationId).Distinct().ToList();
            // The matching classifications are copied into ResClassification by MapRows.
            return MapRows<ResClassification>(GetClassificationModelList().Where(c => ids.Contains(c.ClassificationId)));
        }

        /// <summary>
        /// 搜索结果中出现的金料
        /// </summary>
        public List<GoldTypeEntity> GetGoldTypeList(ProductSearch search)
        {
            var ids = SearchProducts(search).Select(r => r.GoldTypeId).Distinct().ToList();
            // GetGoldTypes lists every gold type seen on any product; only those present in the
            // results are kept.
            return GetGoldTypes().Where(g => ids.Contains(g.GoldTypeId)).ToList();
        }

        /// <summary>
        /// 搜索结果中出现的标签分组
        /// </summary>
        public List<PlusTag> GetTagsList(ProductSearch search)
        {
            // Each row's Tags is split into tag IDs, and a row without tags contributes an empty
            // string.
            var tagIds = SearchProducts(search).SelectMany(r => (r.Tags ?? "").Split(',')).Distinct().ToList();
            // Tags without a group are dropped. The remaining tags are grouped by TagGroup, and
            // the group name fills both TagId and TagName.
            return Erp().Tags().Where(t => tagIds.Contains(t.TagId) && t.TagGroup.IsNotEmpty()).GroupBy(t => t.TagGroup)
                .Select(g => new PlusTag { TagId = g.Key, TagName = g.Key }).ToList();
        }

        /// <summary>
        /// 搜索结果中出现的标签项
        /// </summary>
        public List<PlusTagItems> GetTagItemList(ProductSearch search)
        {
            var tagIds = SearchProducts(search).SelectMany(r => (r.Tags ?? "").Split(',')).Distinct().ToList();
            return GetSearchBaseTags().Where(t => tagIds.Contains(t.TagItemId)).ToList();
        }

        /// <summary>
        /// 搜索结果的条件分组行：每个产品与其每个标签一行，带品类、品类项、金特色、金料、标签的名称
        /// </summary>
        public List<ResProductGroupModel> GetProductGroupModels(ProductSearch search, Pagination pagination)
        {
            var api = Erp();
            // Names are looked up through dictionaries keyed by ID, and ToDictionary throws if the
            // ERP returns a duplicate ID.
            var categories = api.Categories().ToDictionary(c => c.CategoryId, c => c.CategoryName);
            var classifications = api.Classifications().ToDictionary(c => c.ClassificationId, c => c.ClassificationName);
            var tags = api.Tags();
            // The same category dictionary resolves both CategoryId and CategoryItemId. An unknown
            // or null ID gives a null name.
            Func<string, string> name = id => id != null && categories.ContainsKey(id) ? categories[id] : null;
            return SearchProducts(search).SelectMany(r =>
            {
                // DefaultIfEmpty(null) keeps a product without tags as one row with null tag
                // fields. A product tagged "a,b" yields two rows.
                var tagIds = (r.Tags ?? "").Split(',').Where(t => t.IsNotEmpty()).DefaultIfEmpty(null);
                return tagIds.Select(tagId =>
                {
                    // A tag ID the ERP does not list leaves all four tag fields null.
                    var tag = tags.FirstOrDefault(t => t.TagId == tagId);
                    return new ResProductGroupModel
                    {
                        CategoryId = r.CategoryId,
                        CategoryName = name(r.CategoryId),
                        CategoryItemId = r.CategoryItemId,
                        CategoryItemName = name(r.CategoryItemId),
                        ClassificationId = r.ClassificationId,
                        ClassificationName = r.ClassificationId != null && classifications.ContainsKey(r.ClassificationId) ? classifications[r.ClassificationId] : null,
                        GoldTypeId = r.GoldTypeId,
                        GoldTypeName = r.GoldTypeName,
                        TagId = tag?.TagGroup,
                        TagName = tag?.TagGroup,
                        TagItemId = tag?.TagId,
                        TagItemName = tag?.TagName
                    };
                });
            }).ToList();
        }

        #region 标签与相册
        /// <summary>
        /// 标签项
        /// </summary>
        public IEnumerable<PlusTagItems> GetSearchBaseTags()
        {
            // TagGroup fills both TagId and TagName, and a missing SortCode becomes 0.
            return Erp().Tags().Select(t => new PlusTagItems { TagItemId = t.TagId, TagItemName = t.TagName, TagId = t.TagGroup, TagName = t.TagGroup, SortCode = t.SortCode ?? 0 }).ToList();
        }

        /// <summary>
        /// 产品与标签项的对应（相册）
        /// </summary>
        public IEnumerable<ResProductAlbums> GetSearchProductAlbums()
        {
            // Searches with no conditions, so every ERP product contributes one album row per
            // non-empty tag.
            return SearchProducts(null).SelectMany(r => (r.Tags ?? "").Split(',').Where(t => t.IsNotEmpty())
                .Select(t => new ResProductAlbums { ProductIntId = r.ProductIntId, ProductId = r.ProductId, TagItemId = t })).ToList();
        }

        /// <summary>
        /// 搜索用产品主表
        /// </summary>
        public IEnumerable<SearchProductMainModel> GetSearchProductMain()
        {
            // Searches with no conditions and maps every row to the main search model.
            return MapRows<SearchProductMainModel>(SearchProducts(null));
        }

        /// <summary>
        /// 标签项（按主键）
        /// </summary>
        public IEnumerable<TagItemEntity> GetTagItemList(List<string> tagItemIds)
        {
            // A null or empty list returns every tag.
            var ids = tagItemIds ?? new List<string>();
            return Erp().Tags().Where(t => ids.Count == 0 || ids.Contains(t.TagId))
                .Select(t => new TagItemEntity { TagItemId = t.TagId, TagItemName = t.TagName, TagId = t.TagGroup, SortCode = t.SortCode ?? 0 }).ToList();
        }

        /// <summary>
        /// 产品图片
        /// </summary>
        public IEnumerable<ImageAlbumsEntity> GetProductImgList(string productId)
        {
            // All ERP products are fetched to find this one by ID. A missing product or one
            // without images gives an empty list.
            var product = Erp().Products().FirstOrDefault(p => p.ProductId == productId);
            if (product == null || product.ImageUrl.IsEmpty())
            {
                return new List<ImageAlbumsEntity>();
            }
            // ImageUrl holds comma-separated URLs, and each becomes an image whose ID is
            // productId_index and whose SortCode is its position. For product P with
            // "x.jpg,y.jpg", the IDs are P_0 and P_1.
            return product.ImageUrl.Split(',').Select((url, i) => new ImageAlbumsEntity { ImageAlbumsId = productId + "_" + i, ProductId = productId, OriginalPath = url, SortCode = i }).ToList();
        }
        #endregion

        #region 产品
        /// <summary>
        /// 产品列表（分页）
        /// </summary>
        public IEnumerable<ResProductList> GetProductList(Pagination pagination, ProductSearch search)
        {
            // Searches, sorts, pages and maps the rows, then passes the mapped page to
            // FillPriceAddIds.
            var list = MapRows<ResProductList>(PageRows(SearchProducts(search), pagination));
            FillPriceAddIds(list);
            return list;
        }

        /// <summary>
        /// 镶嵌产品列表（分页）
        /// </summary>
        public IEnumerable<ResInlayProductList> GetInlayProductList(Pagination pagination, ProductSearch search)
        {
            // Inlaid products are kept before paging, so the page size and records count only
            // inlaid rows.
            var rows = SearchProducts(search).Where(r => r.MainStoneMark == 1).ToList();
            return MapRows<ResInlayProductList>(PageRows(rows, pagination));
        }

        /// <summary>
        /// 一个产品（按主键、款号或数字编号）
        /// </summary>
        public ResProduct GetProductEntity(ProductSearch search)
        {
            // Returns the first matching row in ERP product order, since SearchProducts does not
            // sort. It is null when nothing matches.
            var row = SearchProducts(search).FirstOrDefault();
            return row == null ? null : MapRows<ResProduct>(new[] { row }).First();
        }

        /// <summary>
        /// 符合条件的产品数
        /// </summary>
        public int ProductListConditionNums(ReqProductListCondition data)
        {
            // A null request searches with no conditions and counts all products.
            return SearchProducts(data?.ProductSearch).Count;
        }

        /// <summary>
        /// 符合条件的镶嵌产品数
        /// </summary>
        public int InlayProductListConditionNums(ReqInlayProductListCondition data)
        {
            // Counts only matching rows with MainStoneMark 1; a null request counts every inlaid
            // product.
            return SearchProducts(data?.ProductSearch).Count(r => r.MainStoneMark == 1);
        }

        /// <summary>
        /// 加价品类下其他工费最高的产品
        /// </summary>
        public ProductRow GetMaxFeeProduct(ReqPriceAddModel data)
        {
            // With no PriceAddId every product qualifies. Otherwise each row's price mechanism and
            // gold type are resolved to a PriceAddId and compared. The highest OtherFeePrice wins,
            // and the result is null when nothing matches.
            return SearchProducts(null).Where(r => data.PriceAddId.IsEmpty() || new UpdatePriceMechanismInput { PriceMechanismId = r.PriceMechanismId, GoldTypeId = r.GoldTypeId }.GetUpdatePriceMechanismOutput()?.PriceAddId == data.PriceAddId)
                .OrderByDescending(r => r.OtherFeePrice).FirstOrDefault();
        }
        #endregion

        #region 现货
        /// <summary>
        /// Each stock is joined to its product by ID so a missing GoodsNo or WorkFee can be filled
        /// from the product. Quantity defaults to 1.
        /// </summary>
        private static List<StockEntity> ToStocks(IEnumerable<ErpStockEntity> stocks, List<ErpProductEntity> products)
        {
            return stocks.Select(s =>
            {
                var p = products.FirstOrDefault(x => x.ProductId == s.ProductId);
                return new StockEntity
                {
                    StockId = s.StockId,
                    ProductId = s.ProductId,
                    GoodsNo = s.GoodsNo ?? p?.ProductCode,
                    Barcode = s.Barcode,
                    GoldWeight = s.GoldWeight,
                    StockSize = s.StockSize,
                    Quantity = s.Nums ?? 1,
                    SellPrice = s.CostPrice,
                    SaleFeePrice = s.WorkFee ?? p?.WorkFee
                };
            }).ToList();
        }

        /// <summary>
        /// 现货（按产品、款号、条码）
        /// </summary>
        public IEnumerable<StockEntity> GetProductStockList(ReqProductStockList data)
        {
            var api = Erp();
            var products = api.Products();
            var stocks = ToStocks(api.Stocks(), products);
            // Each given condition narrows the result; with none, every stock is returned. A null
            // request behaves the same.
            var productIds = data?.ProductId.IsNotEmpty() == true ? new List<string> { data.ProductId } : new List<string>();
            var barcodes = data?.Barcodes ?? new List<string>();
            string goodsNo = data?.GoodsNo;
            return stocks.Where(s => (productIds.Count == 0 || productIds.Contains(s.ProductId))
                && (barcodes.Count == 0 || barcodes.Contains(s.Barcode))
                && (goodsNo.IsEmpty() || s.GoodsNo == goodsNo)).ToList();
        }

        /// <summary>
        /// 按条码查现货
        /// </summary>
        public IEnumerable<StockEntity> SearchProductStockList(ReqProductStockList data)
        {
            // Runs the same query as GetProductStockList.
            return GetProductStockList(data);
        }

        /// <summary>
        /// 现货扩展（主石、副石、证书）
        /// </summary>
        public List<StockExpansionEntity> GetStockExpansionList(List<string> stockIds)
        {
            var ids = stockIds ?? new List<string>();
            // Loads all expansions and filters them in memory. A null list returns nothing.
            return Db().FindList<StockExpansionEntity>(t => true).Where(t => ids.Contains(t.StockId)).ToList();
        }

        /// <summary>
        /// 现货的条件值（主石、颜色、净度、尺寸）
        /// </summary>
        public IEnumerable<ProductStockSizeEntity> GetProductStockSizes(ProductSearch search)
        {
            // Only stocks of matching products that have a size are returned, each as a size
            // condition value whose ValueDec is the size read as a decimal.
            var ids = SearchProducts(search).Select(r => r.ProductId).ToList();
            return Erp().Stocks().Where(s => ids.Contains(s.ProductId) && s.StockSize.IsNotEmpty()).Select(s => new ProductStockSizeEntity
            {
                ProductId = s.ProductId,
                CategoryId = (short)TalberenDicTypeEnum.尺寸,
                ValueStr = s.StockSize,
                StockName = s.StockSize,
                ValueDec = s.StockSize.ToDecimal()
            }).ToList();
        }

        /// <summary>
        /// 现货金重汇总（按手寸）
        /// </summary>
        public List<StockGoldWeightModel> GetProductStockGoldWeights(ReqProductStockCondition data)
        {
            // Stocks are grouped by size, and each group sums Quantity and GoldWeight, with a
            // missing weight counted as 0. Two size-12 stocks of 3.1 and 2.9 with Quantity 1 give
            // WeightQty 2 and GoldWeight 6.0.
            return GetProductStockList(new ReqProductStockList { GoodsNo = data?.GoodsNo, ProductId = data?.ProductId })
                .GroupBy(s => s.StockSize).Select(g => new StockGoldWeightModel { SizeStr = g.Key, WeightQty = g.Sum(s => (long)s.Quantity), GoldWeight = g.Sum(s => s.GoldWeight ?? 0) }).ToList();
        }

        /// <summary>
        /// 现货金重文本（升序，去重）
        /// </summary>
        public List<string> PlusProductStockGoldWeightStrs(ReqProductStockCondition data)
        {
            // Distinct weights are sorted, then formatted with up to three decimals, so 3.10
            // becomes "3.1".
            return GetProductStockList(new ReqProductStockList { GoodsNo = data?.GoodsNo, ProductId = data?.ProductId })
                .Where(s => s.GoldWeight.HasValue).Select(s => s.GoldWeight.Value).Distinct().OrderBy(w => w).Select(w => w.ToString("0.###")).ToList();
        }

        /// <summary>
        /// 现货手寸文本（升序，去重）
        /// </summary>
        public List<string> PlusProductStockSizeStrs(ReqProductStockCondition data)
        {
            // Sizes are de-duplicated as text and then ordered by numeric value, so "10","9","9"
            // gives "9","10".
            return GetProductStockList(new ReqProductStockList { GoodsNo = data?.GoodsNo, ProductId = data?.ProductId })
                .Where(s => s.StockSize.IsNotEmpty()).Select(s => s.StockSize).Distinct().OrderBy(s => s.ToDecimal()).ToList();
        }
        #endregion
    }
}
