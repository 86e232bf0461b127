using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenter
    {
        /// <summary>
        /// 品类列表（有效的品类，按排序）
        /// </summary>
        public List<CategoryEntity> GetCategoryModelList()
        {
            return BaseRepository().FindList<CategoryEntity>(t => t.EnabledMark != 0 && t.VersionMark != 2)
                .OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 新版款式品类列表
        /// </summary>
        public List<CategoryEntity> GetV2CategoryModelList()
        {
            return BaseRepository().FindList<CategoryEntity>(t => t.EnabledMark != 0 && t.VersionMark == 2)
                .OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 大类列表
        /// </summary>
        public List<ClassificationEntity> GetClassificationModelList()
        {
            return BaseRepository().FindList<ClassificationEntity>().OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 门店库存按品类统计
        /// </summary>
        public List<ProductStockNumsModel> GetProductCategoryList(StoreBaseEntity data)
        {
            return GroupStock(StockOf(data?.CustomerId, data?.MainStoneMark), t => new { t.CategoryId })
                .Select(g => new ProductStockNumsModel { CategoryId = g.Key.CategoryId, Nums = g.Sum(t => t.Nums ?? 0) }).ToList();
        }

        /// <summary>
        /// 门店库存按品类子项统计
        /// </summary>
        public List<ProductStockNumsModel> GetProductCategoryItemList(StoreBaseEntity data)
        {
            return GroupStock(StockOf(data?.CustomerId, data?.MainStoneMark), t => new { t.CategoryItemId })
                .Select(g => new ProductStockNumsModel { CategoryItemId = g.Key.CategoryItemId, Nums = g.Sum(t => t.Nums ?? 0) }).ToList();
        }

        /// <summary>
        /// 门店库存按大类、成色、标价机制、主石统计
        /// </summary>
        public List<ProductStockNumsModel> GetProductStockNums(ProductSearch search, StoreBaseEntity config = null)
        {
            return GroupStock(StockOf(search?.CustomerId ?? config?.CustomerId, search?.MainStoneMark),
                    t => new { t.ClassificationId, t.GoldTypeId, t.PriceMechanismId, t.MainStoneMark })
                .Select(g => new ProductStockNumsModel
                {
                    ClassificationId = g.Key.ClassificationId,
                    GoldTypeId = g.Key.GoldTypeId,
                    PriceMechanismId = g.Key.PriceMechanismId,
                    MainStoneMark = g.Key.MainStoneMark ?? 0,
                    Nums = g.Sum(t => t.Nums ?? 0)
                }).ToList();
        }

        /// <summary>
        /// 门店带标签（精品黄金）的库存数量
        /// </summary>
        public int GetProductTagsStockNums(StoreBaseEntity data)
        {
            return StockOf(data?.CustomerId, data?.MainStoneMark).Where(t => t.TagItemId.IsNotEmpty()).Sum(t => t.Nums ?? 0);
        }

        /// <summary>
        /// 门店搜索（分类开放）设置，queryJson：CustomerId（或 Id）
        /// </summary>
        public List<ShopSearchSetting> GetShopSearchSetting(string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = (query["CustomerId"] ?? query["customerId"] ?? query["Id"])?.ToString();
            return BaseRepository().FindList<ClientShopSearchEntity>(t => t.CustomerId == customerId).Select(t =>
            {
                var setting = new ShopSearchSetting { ShopSearchSettingId = t.ShopSearchId };
                t.Mapper(ref setting);
                return setting;
            }).ToList();
        }

        /// <summary>
        /// 客户标价机制开放关系（首页分类设置）
        /// </summary>
        public List<PriceAddRelationModel> GetPriceAddRelationList(string customerId)
        {
            return GetShopSearchSetting(new { CustomerId = customerId }.ToJson())
                .Select(t => new PriceAddRelationModel { PriceMechanismId = t.PriceMechanismId, ClassificationId = t.ClassificationId, GoldTypeId = t.GoldTypeId, PriceAddMark = t.PriceAddMark })
                .ToList();
        }

        /// <summary>
        /// 首页推荐分类
        /// </summary>
        public List<RecommendCategoryEntity> IndexRecommendCategory(string categoryType)
        {
            return BaseRepository().FindList<RecommendCategoryEntity>(t => t.CategoryType == categoryType).OrderBy(t => t.SortCode).ToList();
        }

        private List<ProductStockEntity> StockOf(string customerId, int? mainStoneMark)
        {
            Expression<Func<ProductStockEntity, bool>> expression = t => t.CustomerId == customerId;
            if (mainStoneMark.HasValue)
            {
                int mark = mainStoneMark.Value;
                expression = expression.And(t => t.MainStoneMark == mark);
            }
            return BaseRepository().FindList(expression).ToList();
        }

        private static IEnumerable<IGrouping<TKey, ProductStockEntity>> GroupStock<TKey>(List<ProductStockEntity> stock, Func<ProductStockEntity, TKey> key)
        {
            return stock.GroupBy(key);
        }
    }
}
