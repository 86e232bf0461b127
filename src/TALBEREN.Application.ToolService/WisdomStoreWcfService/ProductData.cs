/*
 * Shared static queries over the WisdomStore repository. Products loads enabled products, Filter
 * narrows them by search criteria, Page sorts and slices them, and Map turns each product into an
 * interface model. StockNums totals stock per product; StockNumsList joins those totals onto
 * filtered products, and CategoryNums regroups them per category. Shop search settings and
 * customer accounts are read from the same repository. No state is kept between calls.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 商品数据（商品、库存、品类、分类、成色、标签）：各版本 DataCenter 共用的查询
    /// </summary>
    internal static class ProductData
    {
        /// <summary>
        /// Each call returns a new repository on the WisdomStore connection, so callers never share
        /// one.
        /// </summary>
        public static IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        #region 商品筛选
        /// <summary>
        /// 有效商品
        /// </summary>
        public static List<ProductEntity> Products()
        {
            return Db().FindList<ProductEntity>().Where(t => t.EnabledMark != 0).ToList();
        }

        /// <summary>
        /// A null or empty criterion list means no restriction. Otherwise the value must equal some
        /// entry, ignoring case, so {"A1"} matches "a1".
        /// </summary>
        private static bool In(List<string> list, string value)
        {
            return list == null || list.Count == 0 || list.Any(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// csv is the product's comma-separated id list. It passes when any wanted id equals a
        /// whole item, ignoring case. "T1,T2" matches {"t2"}, but "T12" does not match {"T1"}.
        /// Items are not trimmed, so " T2" is not "T2".
        /// </summary>
        private static bool Has(string csv, List<string> list)
        {
            if (list == null || list.Count == 0)
                return true;
            var items = (csv ?? "").Split(',');
            return list.Any(v => items.Contains(v, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 按商品搜索条件筛选（每个给出的条件都须满足；数字ID 0 与未给出的金重上下限不作条件）
        /// </summary>
        public static IEnumerable<ProductEntity> Filter(IEnumerable<ProductEntity> products, ProductSearch s)
        {
            if (s == null)
                return products;
            // The Where is deferred and only runs when the result is enumerated, for example in
            // Page. A product with no CustomerId passes for any customer. ProductIntId is compared
            // as text, and "0" is ignored. SearchString is a case-sensitive substring test on
            // Title or GoodsNo. The weight bounds keep products whose [Min, Max] range overlaps
            // the requested one: Start 5 and End 10 keep an 8–12 product but drop 11–15. A null
            // bound fails "> 0" and so imposes nothing.
            return products.Where(p =>
                In(s.ProductId, p.ProductId)
                && (s.CustomerId.IsEmpty() || p.CustomerId.IsEmpty() || string.Equals(p.CustomerId, s.CustomerId, StringComparison.OrdinalIgnoreCase))
                && In(s.GoodsNos, p.GoodsNo)
                && (s.ProductIntId.IsEmpty() || s.ProductIntId == "0" || p.ProductIntId.ToString() == s.ProductIntId)
                && In(s.CategoryId, p.CategoryId)
                && In(s.CategoryItemId, p.CategoryItemId)
                && In(s.ClassificationId, p.ClassificationId)
                && In(s.GoldTypeItemId, p.GoldTypeId)
                && In(s.PriceAddId, p.PriceAddId)
                && In(s.PriceMechanismIds, p.PriceMechanismId)
                && Has(p.TagItemIds, s.TagItemId)
                && Has(p.ProductTopIds, s.ProductTopId)
                && (s.NotProductId == null || !s.NotProductId.Contains(p.ProductId))
                && (!s.MainStoneMark.HasValue || s.MainStoneMark == 0 || p.MainStoneMark == s.MainStoneMark)
                && (s.SearchString.IsEmpty() || (p.Title ?? "").Contains(s.SearchString) || (p.GoodsNo ?? "").Contains(s.SearchString))
                && (!(s.GoldWeightStart > 0) || p.MaxGoldWeight >= s.GoldWeightStart)
                && (!(s.GoldWeightEnd > 0) || p.MinGoldWeight <= s.GoldWeightEnd));
        }

        /// <summary>
        /// 按镶嵌饰品搜索条件筛选
        /// </summary>
        public static IEnumerable<ProductEntity> Filter(IEnumerable<ProductEntity> products, InlayProductSearch s)
        {
            if (s == null)
                return products;
            // The inlay criteria are copied onto a ProductSearch so that the product Filter above
            // does the shared matching.
            var search = new ProductSearch();
            CommonMethod.Mapper(s, ref search);
            // These two lists are assigned directly, so they come from the inlay search whatever
            // the mapper copied.
            search.PriceAddId = s.PriceAddId;
            search.TagItemId = s.TagItemId;
            var list = Filter(products, search);
            if (s.StoneWeights != null && s.StoneWeights.Count > 0)
            {
                var stocks = Db().FindList<StockEntity>().ToList();
                // A product is kept when at least one of its stock rows has a StoneWeight exactly
                // in the list. The stock rows are read without an EnabledMark filter.
                list = list.Where(p => stocks.Any(k => k.ProductId == p.ProductId && k.StoneWeight.HasValue && s.StoneWeights.Contains(k.StoneWeight.Value)));
            }
            return list;
        }

        /// <summary>
        /// 排序与分页（records 为总数）
        /// </summary>
        public static List<ProductEntity> Page(IEnumerable<ProductEntity> products, Pagination pagination)
        {
            var list = products.ToList();
            if (pagination == null)
                return list;
            // records holds the total after filtering and before slicing, for the caller's page
            // count.
            pagination.records = list.Count;
            IEnumerable<ProductEntity> sorted;
            // Any sord other than "asc", including null, sorts descending.
            bool desc = !string.Equals(pagination.sord, "asc", StringComparison.OrdinalIgnoreCase);
            // sidx is matched to a public property ignoring case. An unknown or empty name falls
            // back to CreateDate.
            var prop = typeof(ProductEntity).GetProperty(pagination.sidx ?? "", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (prop == null)
                prop = typeof(ProductEntity).GetProperty("CreateDate");
            sorted = desc ? list.OrderByDescending(p => prop.GetValue(p, null)) : list.OrderBy(p => prop.GetValue(p, null));
            // rows <= 0 returns everything on one page, and page <= 0 is read as 1. With 45 items,
            // rows 20 and page 3, Skip 40 and Take 20 leave 5 items.
            int rows = pagination.rows <= 0 ? list.Count : pagination.rows;
            int page = pagination.page <= 0 ? 1 : pagination.page;
            return sorted.Skip((page - 1) * rows).Take(rows).ToList();
        }

        /// <summary>
        /// 各商品的库存数（无库存行时为0）
        /// </summary>
        public static Dictionary<string, int> StockNums()
        {
            // Only enabled stock rows count. Rows with a null ProductId group under "", and a null
            // StockNums counts as 1, so rows of 2, null and 3 total 6.
            return Db().FindList<StockEntity>(t => t.EnabledMark != 0).GroupBy(t => t.ProductId ?? "")
                .ToDictionary(g => g.Key, g => g.Sum(t => t.StockNums ?? 1));
        }

        /// <summary>
        /// After the mapper runs, each writable string property still null on the model takes the
        /// same-named non-string product value as invariant text, so a decimal 1234.5 becomes
        /// "1234.5".
        /// </summary>
        public static T Map<T>(ProductEntity product) where T : new()
        {
            var model = new T();
            CommonMethod.Mapper(product, ref model);
            // 接口模型里写成文本的数值（如售价）按文本给出
            foreach (var target in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite))
            {
                var source = typeof(ProductEntity).GetProperty(target.Name);
                var value = source == null || source.PropertyType == typeof(string) ? null : source.GetValue(product);
                // Only still-null targets are filled, so values the mapper set are kept.
                if (value != null && target.GetValue(model) == null)
                {
                    target.SetValue(model, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return model;
        }
        #endregion

        #region 统计
        /// <summary>
        /// 按商品统计库存数
        /// </summary>
        public static List<ProductStockNumsModel> StockNumsList(ProductSearch search, StoreBaseEntity config)
        {
            var nums = StockNums();
            var products = Filter(Products(), search);
            // This config filter is applied on top of the search, and a null or 0 mark skips it.
            if (config?.MainStoneMark != null && config.MainStoneMark != 0)
            {
                products = products.Where(p => p.MainStoneMark == config.MainStoneMark);
            }
            // A product with no enabled stock rows gets Nums 0.
            return products.Select(p => new ProductStockNumsModel
            {
                ProductId = p.ProductId,
                CategoryId = p.CategoryId,
                CategoryItemId = p.CategoryItemId,
                ClassificationId = p.ClassificationId,
                GoldTypeId = p.GoldTypeId,
                PriceAddId = p.PriceAddId,
                PriceMechanismId = p.PriceMechanismId,
                Nums = nums.TryGetValue(p.ProductId, out int n) ? n : 0
            }).ToList();
        }

        /// <summary>
        /// 按品类（或品类子项）统计库存数（给出客户时为该客户的商品）
        /// </summary>
        public static List<ProductStockNumsModel> CategoryNums(StoreBaseEntity data, bool byItem)
        {
            // Config is passed as null, so main-stone filtering comes only from the search, where
            // null or 0 means all. CategoryId receives the group key in both modes, so with byItem
            // it also carries the item id.
            return StockNumsList(new ProductSearch { MainStoneMark = data?.MainStoneMark, CustomerId = data?.CustomerId }, null)
                .GroupBy(t => byItem ? t.CategoryItemId : t.CategoryId)
                .Select(g => new ProductStockNumsModel
                {
                    CategoryId = g.Key,
                    CategoryItemId = byItem ? g.Key : null,
                    Nums = g.Sum(t => t.Nums)
                }).ToList();
        }
        #endregion

        #region 配置
        /// <summary>
        /// 商城搜索配置（queryJson：CustomerId，不区分大小写；为空时取系统通用配置）
        /// </summary>
        public static IEnumerable<ShopSearchSetting> ShopSearchSettings(string queryJson)
        {
            // An empty queryJson gives no customer, which selects rows whose CustomerId is null or
            // empty. The key lookup ignores case. Malformed JSON makes Parse throw.
            var query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = query.GetValue("CustomerId", StringComparison.OrdinalIgnoreCase)?.ToString();
            return Db().FindList<ClientShopSearchEntity>(t => t.EnabledMark != 0 && (customerId.IsEmpty() ? t.CustomerId == null || t.CustomerId == "" : t.CustomerId == customerId))
                .Select(ToSetting).ToList();
        }

        public static ShopSearchSetting ToSetting(ClientShopSearchEntity entity)
        {
            var setting = new ShopSearchSetting();
            CommonMethod.Mapper(entity, ref setting);
            // An empty GoldWeightJson yields an empty list, not null.
            setting.GoldWeightList = entity.GoldWeightJson.IsEmpty() ? new List<GoldWeightItem>() : entity.GoldWeightJson.ToList<GoldWeightItem>();
            return setting;
        }

        public static ClientCustomerMainEntity Account(string customerId, string enCode = null)
        {
            // Null is returned when neither identifier is given.
            if (customerId.IsEmpty() && enCode.IsEmpty())
                return null;
            // customerId takes precedence, and enCode is used only when customerId is empty.
            return Db().FindEntity<ClientCustomerMainEntity>(t => customerId.IsEmpty() ? t.EnCode == enCode : t.CustomerId == customerId);
        }
        #endregion
    }
}
