/*
 * Builds the filter options a store shows from its own stock. StockOf loads the store's
 * ProductStockEntity rows with Nums > 0 for search.CustomerId. Each option list takes the distinct
 * IDs from those rows and looks up the matching categories, category items, gold types,
 * classifications, tag items or tags. Category and classification master data come from
 * DataCenter; the other lookups query the "WisdomStore" repository directly. Every call opens its
 * own repository through Db(), so nothing here shares a transaction.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenterV3
    {
        /// <summary>
        /// A new repository is created on each call, so separate queries run independently.
        /// </summary>
        private static IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 门店库存中的商品（按搜索条件的门店）
        /// </summary>
        private static List<ProductStockEntity> StockOf(ProductSearch search)
        {
            // A null search passes a null customer ID into the query; rows with Nums of 0 or less
            // never count as stock.
            string customerId = search?.CustomerId;
            return Db().FindList<ProductStockEntity>(t => t.CustomerId == customerId && t.Nums > 0).ToList();
        }

        /// <summary>
        /// 门店搜索（分类开放）设置
        /// </summary>
        public List<ShopSearchSetting> GetShopSearchSetting(string queryJson)
        {
            // Delegates unchanged to DataCenter.
            return new DataCenter().GetShopSearchSetting(queryJson);
        }

        /// <summary>
        /// 客户是否在附加费的集团配置中
        /// </summary>
        public bool GetGroupConfigUser(string customerId, string priceAddId)
        {
            // True when at least one row links this customer to this priceAddId.
            return Db().FindList<GroupConfigUserEntity>(t => t.CustomerId == customerId && t.PriceAddId == priceAddId).Any();
        }

        /// <summary>
        /// 门店有库存的顶级品类
        /// </summary>
        public IEnumerable<CategoryModel> GetCategoryList(ProductSearch search)
        {
            // Only top-level categories (ParentId "0") whose ID appears directly on a stock row
            // are returned, so a stock row whose CategoryId points to a child category adds
            // nothing here.
            var ids = StockOf(search).Select(t => t.CategoryId).Distinct().ToList();
            return new DataCenter().GetCategoryModelList().Where(t => t.ParentId == "0" && ids.Contains(t.CategoryId))
                .Select(t => new CategoryModel { CategoryId = t.CategoryId, CategoryName = t.CategoryName, ImageUrl = t.ImageUrl }).ToList();
        }

        /// <summary>
        /// 门店有库存的品类子项（搜索条件中的品类下）
        /// </summary>
        public IEnumerable<CategoryModel> GetCategoryItemList(ProductSearch search)
        {
            var stock = StockOf(search);
            // The narrowing happens in memory. A null or empty CategoryId keeps all stock: with
            // CategoryId [A], only items from A's stock rows remain.
            if (search?.CategoryId != null && search.CategoryId.Count > 0)
            {
                stock = stock.Where(t => search.CategoryId.Contains(t.CategoryId)).ToList();
            }
            // Stock rows without a category item ID contribute nothing.
            var ids = stock.Select(t => t.CategoryItemId).Where(t => t.IsNotEmpty()).Distinct().ToList();
            return new DataCenter().GetCategoryModelList().Where(t => ids.Contains(t.CategoryId))
                .Select(t => new CategoryModel { CategoryId = t.CategoryId, CategoryName = t.CategoryName, ImageUrl = t.ImageUrl }).ToList();
        }

        /// <summary>
        /// 门店有库存的成色
        /// </summary>
        public IEnumerable<GoldTypeEntity> GetGoldTypeList(ProductSearch search)
        {
            var ids = StockOf(search).Select(t => t.GoldTypeId).Distinct().ToList();
            // Results are ordered by the gold type's SortCode.
            return Db().FindList<GoldTypeEntity>(t => ids.Contains(t.GoldTypeId)).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 门店有库存的大类
        /// </summary>
        public IEnumerable<ResClassification> GetResClassificationList(ProductSearch search)
        {
            var ids = StockOf(search).Select(t => t.ClassificationId).Distinct().ToList();
            return new DataCenter().GetClassificationModelList().Where(t => ids.Contains(t.ClassificationId))
                .Select(t => new ResClassification { ClassificationId = t.ClassificationId, ClassificationName = t.ClassificationName }).ToList();
        }

        /// <summary>
        /// 标签项（按ID）
        /// </summary>
        public IEnumerable<TagItemEntity> GetTagItemList(List<string> tagItemIds)
        {
            // Looks up tag items by ID only, with no stock check.
            return Db().FindList<TagItemEntity>(t => tagItemIds.Contains(t.TagItemId)).ToList();
        }

        /// <summary>
        /// 门店有库存的标签项
        /// </summary>
        public IEnumerable<PlusTagItems> GetTagItemList(ProductSearch search)
        {
            var ids = StockOf(search).Select(t => t.TagItemId).Where(t => t.IsNotEmpty()).Distinct().ToList();
            return Db().FindList<TagItemEntity>(t => ids.Contains(t.TagItemId)).OrderBy(t => t.SortCode)
                .Select(t => new PlusTagItems { TagId = t.TagId, TagItemId = t.TagItemId, TagItemName = t.TagItemName }).ToList();
        }

        /// <summary>
        /// 门店有库存的标签
        /// </summary>
        public IEnumerable<PlusTag> GetTagsList(ProductSearch search)
        {
            // A tag appears only if one of its items is on a stocked product; this reloads the
            // stock through GetTagItemList.
            var tagIds = GetTagItemList(search).Select(t => t.TagId).Distinct().ToList();
            return Db().FindList<TagEntity>(t => tagIds.Contains(t.TagId)).OrderBy(t => t.SortCode)
                .Select(t => new PlusTag { TagId = t.TagId, TagName = t.TagName }).ToList();
        }
    }
}
