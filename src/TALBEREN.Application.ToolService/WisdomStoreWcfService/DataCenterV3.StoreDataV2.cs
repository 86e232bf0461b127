/*
 * Serves store data for the V3 data center: customer accounts, price mechanisms, products, stock,
 * categories, search data, client price-add rules and favourites. Product, stock and category
 * queries go through the ProductData helper (Db, Products, Filter, Page, Map, StockNums), while
 * price-system data comes from PriceMechanismCenter. Product lists filter first, then page, then
 * map each entity to its response model, laying stock counts from a per-call StockNums dictionary
 * over the mapped values. Stock queries share SearchProductStockList, which also stamps each stock
 * row with its product's PriceAddId and GoldTypeId.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenterV3
    {
        #region 账号与价格机制
        /// <summary>
        /// 获取客户账号
        /// </summary>
        public ClientCustomerMainEntity GetAccountInfo(string customerId, string enCode = null)
        {
            return ProductData.Account(customerId, enCode);
        }

        /// <summary>
        /// 客户启用的价格体系的全部价格机制
        /// </summary>
        public List<AllPriceMechanismList> GetAllPriceMechanismList(string customerId)
        {
            var center = new PriceMechanismCenter();
            var saveId = center.GetMode(customerId, false)?.ShopGoldPriceV2SetId;
            // All price-add categories are loaded once, including disabled ones, so each
            // mechanism's name is found in memory instead of by one query per row.
            var priceAdds = ProductData.Db().FindList<CommonV2PriceAddEntity>().ToList();
            return center.GetAllAddPriceGolds(saveId).Select(t =>
            {
                var model = new AllPriceMechanismList();
                CommonMethod.Mapper(t, ref model);
                // PriceAddName stays null when no category has a BuyCategoryId equal to the
                // mechanism's PriceAddId. This comparison is case-sensitive, unlike FindGoldType
                // in PriceMechanismCenter.
                model.PriceAddName = priceAdds.FirstOrDefault(p => p.BuyCategoryId == t.PriceAddId)?.BuyCategoryName;
                return model;
            }).ToList();
        }

        /// <summary>
        /// 客户启用的价格体系的全部价格机制（带工费区间）
        /// </summary>
        public List<AllPriceMechanismModel> GetAllPriceMechanismDetails(string customerId)
        {
            // DataCenterV2 and DataCenterV3 forward to each other in opposite directions. V2 sends
            // the plain list here, and V3 sends the details to V2, so neither target method may be
            // changed to forward back without creating an endless loop.
            return new DataCenterV2().GetAllPriceMechanismDetails(customerId);
        }

        /// <summary>
        /// 客户各价格机制的加价开关（取客户搜索配置）
        /// </summary>
        public List<PriceAddRelationModel> GetPriceAddRelationList(string customerId)
        {
            // The customer ID is wrapped in a JSON object as the filter for ShopSearchSettings.
            // Only the mechanism, classification, gold type and PriceAddMark fields of each
            // setting are carried over.
            return ProductData.ShopSearchSettings(new { CustomerId = customerId }.ToJson())
                .Select(t => new PriceAddRelationModel
                {
                    PriceMechanismId = t.PriceMechanismId,
                    ClassificationId = t.ClassificationId,
                    GoldTypeId = t.GoldTypeId,
                    PriceAddMark = t.PriceAddMark
                }).ToList();
        }

        /// <summary>
        /// 系统通用商城搜索配置
        /// </summary>
        public IEnumerable<ShopSearchSetting> GetCommShopSearchSetting()
        {
            // Passes a null filter, where GetPriceAddRelationList passes a customer JSON filter.
            return ProductData.ShopSearchSettings(null);
        }
        #endregion

        #region 商品
        /// <summary>
        /// 商品列表
        /// </summary>
        public IEnumerable<ResProductList> GetProductList(Pagination pagination, ProductSearch search)
        {
            // StockNums is read once per call, and the filter and the mapping both use it, so they
            // see the same counts.
            var nums = ProductData.StockNums();
            // 库存：有库存行时按库存行合计，否则取商品的库存数；给出最小库存时只取库存够的商品
            Func<ProductEntity, int> stock = p => nums.TryGetValue(p.ProductId, out int n) ? n : p.StockQuantity ?? 0;
            // A null search, or a MinStockQuantity that is null, 0 or negative, skips the stock
            // condition. With MinStockQuantity 2, a product with dictionary count 3 is kept. A
            // product absent from the dictionary whose StockQuantity is null counts as 0 and is
            // dropped.
            var products = ProductData.Filter(ProductData.Products(), search)
                .Where(p => (search?.MinStockQuantity ?? 0) <= 0 || stock(p) >= search.MinStockQuantity);
            // Paging runs after the stock filter, so each page holds only products that meet the
            // minimum.
            return ProductData.Page(products, pagination).Select(p =>
            {
                var model = ProductData.Map<ResProductList>(p);
                // The mapped StockQuantity is replaced by the same computed value the filter used.
                model.StockQuantity = stock(p);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 镶嵌饰品列表
        /// </summary>
        public IEnumerable<ResInlayProductList> GetInlayProductList(Pagination pagination, InlayProductSearch search)
        {
            var nums = ProductData.StockNums();
            // Unlike GetProductList, a product without an entry in StockNums gets 0 here rather
            // than its own StockQuantity, and no minimum-stock filter applies.
            return ProductData.Page(ProductData.Filter(ProductData.Products(), search), pagination).Select(p =>
            {
                var model = ProductData.Map<ResInlayProductList>(p);
                model.StockNums = nums.TryGetValue(p.ProductId, out int n) ? n : 0;
                return model;
            }).ToList();
        }

        /// <summary>
        /// 商品详情（按商品ID、款号或数字ID）
        /// </summary>
        public ResProduct GetProductEntity(ProductSearch search)
        {
            // Unlike the list methods, this filters every ProductEntity row from Db() instead of
            // ProductData.Products(). Only the first match is mapped, and the method returns null
            // when nothing matches.
            var product = ProductData.Filter(ProductData.Db().FindList<ProductEntity>(), search).FirstOrDefault();
            return product == null ? null : ProductData.Map<ResProduct>(product);
        }

        /// <summary>
        /// 同款中其他工费最高的商品
        /// </summary>
        public ResProduct GetMaxFeeProduct(ReqStoreProduct data)
        {
            // A product matches on either GoodsNo or ProductId, so the product with the given ID
            // is a candidate even when its GoodsNo differs. The one with the highest OtherFeePrice
            // wins.
            var product = ProductData.Products().Where(p => p.GoodsNo == data.GoodsNo || p.ProductId == data.ProductId)
                .OrderByDescending(p => p.OtherFeePrice).FirstOrDefault();
            return product == null ? null : ProductData.Map<ResProduct>(product);
        }

        /// <summary>
        /// 加价品类下其他工费最高的商品
        /// </summary>
        public ResProduct GetMaxFeeProduct(ReqPriceAddModel data)
        {
            // An empty PriceAddId drops the filter, giving the highest OtherFeePrice across all
            // products.
            var product = ProductData.Products().Where(p => data.PriceAddId.IsEmpty() || p.PriceAddId == data.PriceAddId)
                .OrderByDescending(p => p.OtherFeePrice).FirstOrDefault();
            return product == null ? null : ProductData.Map<ResProduct>(product);
        }

        /// <summary>
        /// 商品图片
        /// </summary>
        public IEnumerable<ImageAlbumsEntity> GetProductImgList(string productId)
        {
            return ProductData.Db().FindList<ImageAlbumsEntity>(t => t.ProductId == productId).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 符合条件的商品数
        /// </summary>
        public int ProductListConditionNums(ReqProductListCondition data)
        {
            // A null request passes a null search on to ProductData.Filter.
            return ProductData.Filter(ProductData.Products(), data?.ProductSearch).Count();
        }

        /// <summary>
        /// 符合条件的镶嵌饰品数
        /// </summary>
        public int InlayProductListConditionNums(ReqInlayProductListCondition data)
        {
            // Counts over the same ProductData.Products() set as ProductListConditionNums.
            return ProductData.Filter(ProductData.Products(), data?.ProductSearch).Count();
        }

        /// <summary>
        /// 镶嵌饰品的品类、分类、成色与标签（每个商品每个标签一行）
        /// </summary>
        public IEnumerable<ResProductGroupModel> GetProductGroupModels(InlayProductSearch search)
        {
            var productSearch = new ProductSearch();
            // The inlay search is mapped onto a plain ProductSearch so the one ProductSearch
            // overload does the work. PriceAddId and TagItemId are then assigned explicitly, and
            // they are null when search is null.
            CommonMethod.Mapper(search, ref productSearch);
            productSearch.PriceAddId = search?.PriceAddId;
            productSearch.TagItemId = search?.TagItemId;
            return GetProductGroupModels(productSearch);
        }

        /// <summary>
        /// 商品的品类、分类、成色与标签（每个商品每个标签一行）
        /// </summary>
        public IEnumerable<ResProductGroupModel> GetProductGroupModels(ProductSearch search)
        {
            // All tag items are loaded once and matched in memory for each product.
            var tags = ProductData.Db().FindList<TagItemEntity>().ToList();
            var list = new List<ResProductGroupModel>();
            foreach (var p in ProductData.Filter(ProductData.Products(), search))
            {
                var model = ProductData.Map<ResProductGroupModel>(p);
                // TagItemIds is a comma-separated ID list. Empty entries are dropped, so ",a,,b"
                // gives "a" and "b".
                var tagIds = (p.TagItemIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // A product with no tag IDs still yields one row, with its tag fields left unset.
                if (tagIds.Length == 0)
                {
                    list.Add(model);
                    continue;
                }
                // IDs without a matching TagItemEntity are skipped. If none of a product's IDs
                // match, that product yields no row, unlike the untagged case.
                foreach (var tag in tags.Where(t => tagIds.Contains(t.TagItemId)))
                {
                    var withTag = new ResProductGroupModel();
                    // Each tagged row starts as a copy of the base model, so a product with three
                    // matching tags yields three rows, each carrying one tag's fields.
                    CommonMethod.Mapper(model, ref withTag);
                    withTag.TagId = tag.TagId;
                    withTag.TagName = tag.TagName;
                    withTag.TagItemId = tag.TagItemId;
                    withTag.TagItemName = tag.TagItemName;
                    list.Add(withTag);
                }
            }
            return list;
        }

        /// <summary>
        /// 商品库存的属性取值：尺寸、主石克拉、颜色、净度、副钻克拉（CategoryId 为 StockEntrys 类别）
        /// </summary>
        public IEnumerable<ProductStockSizeEntity> GetProductStockSizes(InlayProductSearch search)
        {
            // Product IDs come from the filtered product set. Stock is then limited to enabled
            // rows of those products.
            var productIds = ProductData.Filter(ProductData.Products(), search).Select(p => p.ProductId).ToList();
            var stocks = ProductData.Db().FindList<StockEntity>(t => t.EnabledMark != 0 && productIds.Contains(t.ProductId)).ToList();
            var stockIds = stocks.Select(t => t.StockId).ToList();
            // Expansions for all the stock rows are loaded in one query and matched in memory.
            // Only the first expansion per stock row is used.
            var expansions = ProductData.Db().FindList<StockExpansionEntity>(t => stockIds.Contains(t.StockId)).ToList();
            var list = new List<ProductStockSizeEntity>();
            // Each stock row can add up to five entries, one per attribute it has, and every entry
            // carries the row's count.
            foreach (var stock in stocks)
            {
                // A null StockNums counts as 1.
                int nums = stock.StockNums ?? 1;
                if (stock.StockSize.IsNotEmpty())
                    list.Add(new ProductStockSizeEntity { CategoryId = (int)StockEntrys.尺寸, StockSize = stock.StockSize, StockName = stock.StockSize, ValueDec = stock.StockSize.ToDecimalOrNull(), Nums = nums });
                if (stock.StoneWeight.HasValue)
                    list.Add(new ProductStockSizeEntity { CategoryId = (int)StockEntrys.主石克拉, ValueDec = stock.StoneWeight, StockName = stock.StoneWeightName, Nums = nums });
                if (stock.Color.IsNotEmpty())
                    list.Add(new ProductStockSizeEntity { CategoryId = (int)StockEntrys.颜色, StockName = stock.Color, Nums = nums });
                if (stock.Clarity.IsNotEmpty())
                    list.Add(new ProductStockSizeEntity { CategoryId = (int)StockEntrys.净度, StockName = stock.Clarity, Nums = nums });
                var expansion = expansions.FirstOrDefault(t => t.StockId == stock.StockId);
                // FSWeight is cast to decimal for ValueDec and suffixed with "ct" for the display
                // name, so 0.12 becomes "0.12ct".
                if (expansion?.FSWeight != null)
                    list.Add(new ProductStockSizeEntity { CategoryId = (int)StockEntrys.副钻克拉, ValueDec = (decimal)expansion.FSWeight.Value, StockName = expansion.FSWeight + "ct", Nums = nums });
            }
            return list;
        }
        #endregion

        #region 库存
        /// <summary>
        /// 按商品统计库存数
        /// </summary>
        public List<ProductStockNumsModel> GetProductStockNums(ProductSearch search, StoreBaseEntity config = null)
        {
            return ProductData.StockNumsList(search, config);
        }

        /// <summary>
        /// 商品库存（按商品ID、条码或款号）
        /// </summary>
        public IEnumerable<StockEntity> GetProductStockList(ReqProductStockList data)
        {
            // Returns the same list as SearchProductStockList, typed as IEnumerable.
            return SearchProductStockList(data);
        }

        /// <summary>
        /// 商品库存（按商品ID、条码或款号）
        /// </summary>
        public List<StockEntity> SearchProductStockList(ReqProductStockList data)
        {
            // Each empty criterion is ignored. A request with no ProductId, no barcodes and no
            // GoodsNo returns all enabled stock, and a null barcode list counts as empty.
            var list = ProductData.Db().FindList<StockEntity>(t => t.EnabledMark != 0).Where(t =>
                (data.ProductId.IsEmpty() || t.ProductId == data.ProductId)
                && (data.Barcodes == null || data.Barcodes.Count == 0 || data.Barcodes.Contains(t.Barcode))
                && (data.GoodsNo.IsEmpty() || t.GoodsNo == data.GoodsNo)).ToList();
            // 库存带上商品的加价类别与金种（价格机制按二者查找）
            var productIds = list.Select(t => t.ProductId).ToList();
            // Products for all the stock rows are fetched in one query and matched in memory.
            var products = ProductData.Db().FindList<ProductEntity>(t => productIds.Contains(t.ProductId)).ToList();
            foreach (var stock in list)
            {
                var product = products.FirstOrDefault(p => p.ProductId == stock.ProductId);
                // A stock row whose product is not found gets a null PriceAddId and GoldTypeId.
                stock.PriceAddId = product?.PriceAddId;
                stock.GoldTypeId = product?.GoldTypeId;
            }
            return list;
        }

        /// <summary>
        /// 库存扩展信息
        /// </summary>
        public IEnumerable<StockExpansionEntity> GetStockExpansionList(List<string> stockIds)
        {
            // An empty ID list matches no rows.
            return ProductData.Db().FindList<StockExpansionEntity>(t => stockIds.Contains(t.StockId)).ToList();
        }

        /// <summary>
        /// 款号库存的克重与尺寸统计
        /// </summary>
        public List<ProductStockGoldWeightModel> GetProductStockGoldWeights(ReqProductStockCondition data)
        {
            // Groups the style's enabled stock by the pair of size and gold weight, counting a
            // null StockNums as 1. Rows (16, 3.5, nums 2) and (16, 3.5, nums null) form one group
            // with WeightQty 3.
            return SearchProductStockList(new ReqProductStockList { GoodsNo = data.GoodsNo })
                .GroupBy(t => new { t.StockSize, t.GoldWeight })
                .Select(g => new ProductStockGoldWeightModel
                {
                    SizeStr = g.Key.StockSize,
                    GoldWeightStr = g.Key.GoldWeight?.ToString(),
                    WeightQty = g.Sum(t => t.StockNums ?? 1)
                }).ToList();
        }

        /// <summary>
        /// 款号库存的克重
        /// </summary>
        public IEnumerable<string> PlusProductStockGoldWeightStrs(ReqProductStockCondition data)
        {
            // Rows without a gold weight are dropped. Weights are compared as text after ToString,
            // so duplicates collapse by their printed form.
            return SearchProductStockList(new ReqProductStockList { GoodsNo = data.GoodsNo })
                .Where(t => t.GoldWeight.HasValue).Select(t => t.GoldWeight.Value.ToString()).Distinct().ToList();
        }

        /// <summary>
        /// 款号库存的尺寸
        /// </summary>
        public IEnumerable<string> PlusProductStockSizeStrs(ReqProductStockCondition data)
        {
            // Rows with an empty size are skipped, and duplicate sizes appear once.
            return SearchProductStockList(new ReqProductStockList { GoodsNo = data.GoodsNo })
                .Where(t => t.StockSize.IsNotEmpty()).Select(t => t.StockSize).Distinct().ToList();
        }
        #endregion

        #region 品类、分类、成色、标签
        /// <summary>
        /// 按品类统计库存数
        /// </summary>
        public List<ProductStockNumsModel> GetProductCategoryList(StoreBaseEntity data)
        {
            // Same helper as GetProductCategoryItemList; only the flag passed to CategoryNums
            // differs.
            return ProductData.CategoryNums(data, false);
        }

        /// <summary>
        /// 按品类子项统计库存数
        /// </summary>
        public List<ProductStockNumsModel> GetProductCategoryItemList(StoreBaseEntity data)
        {
            return ProductData.CategoryNums(data, true);
        }

        /// <summary>
        /// 品类（V2）
        /// </summary>
        public List<CategoryModel> GetV2CategoryModelList()
        {
            // Returns GetCategoryModelList copied into a List, so the SortCode order is unchanged.
            return GetCategoryModelList().ToList();
        }

        /// <summary>
        /// 品类
        /// </summary>
        public IEnumerable<CategoryModel> GetCategoryModelList()
        {
            return ProductData.Db().FindList<CategoryEntity>().OrderBy(t => t.SortCode).Select(t =>
            {
                var model = new CategoryModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 品类
        /// </summary>
        public IEnumerable<CategoryModel> GetCategoryModels()
        {
            // Returns exactly what GetCategoryModelList returns.
            return GetCategoryModelList();
        }

        /// <summary>
        /// 分类
        /// </summary>
        public IEnumerable<ClassificationEntity> GetClassificationModelList()
        {
            return ProductData.Db().FindList<ClassificationEntity>().OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 分类
        /// </summary>
        public IEnumerable<ResClassification> GetClassificationModels()
        {
            // Builds on GetClassificationModelList, so the SortCode order carries over, keeping
            // only the ID and name.
            return GetClassificationModelList().Select(t => new ResClassification { ClassificationId = t.ClassificationId, ClassificationName = t.ClassificationName }).ToList();
        }

        /// <summary>
        /// 成色
        /// </summary>
        public IEnumerable<GoldTypeEntity> GetGoldTypes()
        {
            return ProductData.Db().FindList<GoldTypeEntity>().OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 全部标签子项
        /// </summary>
        public IEnumerable<PlusTagItems> GetSearchBaseTags()
        {
            return ProductData.Db().FindList<TagItemEntity>().OrderBy(t => t.SortCode)
                .Select(t => new PlusTagItems { TagId = t.TagId, TagItemId = t.TagItemId, TagItemName = t.TagItemName }).ToList();
        }

        /// <summary>
        /// 首页推荐品类
        /// </summary>
        public List<IndexRecommendEntity> IndexRecommendCategory(string categoryKey)
        {
            return ProductData.Db().FindList<IndexRecommendEntity>(t => t.CategoryKey == categoryKey).OrderBy(t => t.SortCode).ToList();
        }
        #endregion

        #region 搜索数据
        /// <summary>
        /// 商品的图片（搜索用）
        /// </summary>
        public IEnumerable<ResProductAlbums> GetSearchProductAlbums()
        {
            // Keyed by ProductId. ToDictionary throws if Products() holds the same ID twice.
            var products = ProductData.Products().ToDictionary(p => p.ProductId);
            // The ?? "" keeps ContainsKey from throwing on a null ProductId. Each kept image
            // yields one entry, so a product with three images appears three times, and a missing
            // ProductIntId maps to 0.
            return ProductData.Db().FindList<ImageAlbumsEntity>().Where(t => products.ContainsKey(t.ProductId ?? ""))
                .Select(t => new ResProductAlbums { ProductIntId = products[t.ProductId].ProductIntId ?? 0 }).ToList();
        }

        /// <summary>
        /// 商品主数据（搜索用）
        /// </summary>
        public IEnumerable<SearchProductMainModel> GetSearchProductMain()
        {
            return ProductData.Products().Select(p => ProductData.Map<SearchProductMainModel>(p)).ToList();
        }
        #endregion

        #region 加价机制
        /// <summary>
        /// 客户加价机制（条件实体中非空的字段逐一相等）
        /// </summary>
        public List<ClientAddPriceEntity> GetClientAddPriceList(ClientAddPriceEntity condition)
        {
            var query = new Newtonsoft.Json.Linq.JObject();
            // Every public property of the condition that is neither null nor an empty string
            // becomes a field of the JSON query. A condition with only CustomerId set filters on
            // CustomerId alone. Properties of non-nullable value types are never null, so they are
            // always included, with their default when unset.
            foreach (var p in typeof(ClientAddPriceEntity).GetProperties())
            {
                var v = p.GetValue(condition, null);
                if (v != null && !(v is string text && text == ""))
                    query[p.Name] = Newtonsoft.Json.Linq.JToken.FromObject(v);
            }
            return new StoreClientAddPriceBLL().GetList(query.ToString()).ToList();
        }
        #endregion

        #region 收藏
        /// <summary>
        /// 用户收藏
        /// </summary>
        public List<CustomerCollectionEntity> GetCustomerCollections(string userId)
        {
            // Newest favourites come first, and soft-deleted rows (DeleteMark 1) are left out.
            return ProductData.Db().FindList<CustomerCollectionEntity>(t => t.UserId == userId && t.DeleteMark != 1).OrderByDescending(t => t.CreateDate).ToList();
        }
        #endregion
    }
}
