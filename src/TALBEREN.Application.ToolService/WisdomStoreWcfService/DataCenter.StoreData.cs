/*
 * Builds the store's product rows from the ERP data API and filters them with a search object.
 * SearchProducts pulls all products, stocks and top entries. It folds each product's stocks into
 * one ProductRow holding the weight range, lowest cost and stock count, then applies every
 * condition present in the search. PageRows sorts and pages the result, and MapRows copies rows
 * into whatever model a caller needs. Database access uses a new WisdomStore repository per call,
 * and ERP access a new DataApiClient per call.
 */
using evrador_Client_References.ICyteVexDataApiServiceReference;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心：商城的产品、现货、品类、标签（来自 ERP 数据接口）及客户的商城设置（来自商城数据库）
    /// </summary>
    public partial class DataCenter
    {
        /// <summary>
        /// Creates a new WisdomStore repository on every call.
        /// </summary>
        private static IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// Creates a new ERP client on every call. SearchProducts keeps one instance for its three
        /// fetches.
        /// </summary>
        private static DataApiClient Erp()
        {
            return new DataApiClient();
        }

        /// <summary>
        /// 产品行：ERP 产品及其现货汇总，字段名与商城模型一致，供 Mapper 复制
        /// </summary>
        public class ProductRow
        {
            public string ProductId { get; set; }
            public int ProductIntId { get; set; }
            public string GoodsNo { get; set; }
            public string Title { get; set; }
            public string ProductName { get; set; }
            public string CategoryId { get; set; }
            public string CategoryItemId { get; set; }
            public string ClassificationId { get; set; }
            public string GoldTypeId { get; set; }
            public string GoldTypeName { get; set; }
            public string PriceMechanismId { get; set; }
            /// <summary>
            /// The first entry of the comma-separated Tags; it is an empty string when Tags is
            /// null.
            /// </summary>
            public string TagItemId { get; set; }
            public string Tags { get; set; }
            public string CoverPicture { get; set; }
            /// <summary>
            /// The lowest and highest gold weight among the product's stocks that have one. When
            /// none do, both fall back to the product's own weight.
            /// </summary>
            public double MinGoldWeight { get; set; }
            public double MaxGoldWeight { get; set; }
            public double GoldWeight { get; set; }
            public double SaleFeePrice { get; set; }
            public double SaleOtherFeePrice { get; set; }
            public double OtherFeePrice { get; set; }
            /// <summary>
            /// The lowest CostPrice among the product's stocks, or 0 when it has no stock.
            /// </summary>
            public double SellPrice { get; set; }
            /// <summary>
            /// 1 when the ERP product has InlayMark 1, otherwise 2.
            /// </summary>
            public int MainStoneMark { get; set; }
            /// <summary>
            /// The sum of stock Nums, where a stock with no Nums counts as 1.
            /// </summary>
            public int StockQuantity { get; set; }
            public int Nums { get; set; }
            /// <summary>
            /// The EnCode of the product's first top entry, or null when it has none.
            /// </summary>
            public string TopEnCode { get; set; }
            public int SortCode { get; set; }
            public DateTime? CreateDate { get; set; }
        }

        /// <summary>
        /// 某字段的条件值（数组或逗号分隔）
        /// </summary>
        private static List<string> Values(JObject search, string name)
        {
            // A missing or null field yields an empty list, which every filter in SearchProducts
            // treats as no condition.
            var token = search[name];
            if (token == null || token.Type == JTokenType.Null)
            {
                return new List<string>();
            }
            if (token.Type == JTokenType.Array)
            {
                // Array items are taken as strings, and empty items are dropped.
                return token.Select(v => v.ToString()).Where(v => v.IsNotEmpty()).ToList();
            }
            // Any other token is read as text and split on commas, so "a,,b" gives a and b. Items
            // are not trimmed.
            return token.ToString().Split(',').Where(v => v.IsNotEmpty()).ToList();
        }

        /// <summary>
        /// 按商品搜索条件筛选 ERP 产品并汇总现货：品类、品类项、金特色、金料、标签、产品、款号、关键字、收藏人、推荐、主石、金重区间
        /// </summary>
        public List<ProductRow> SearchProducts(object productSearch)
        {
            // The search object is converted to JSON so conditions can be read by name. A null
            // search gives no conditions, so every product is returned.
            JObject search = productSearch == null ? new JObject() : JObject.FromObject(productSearch);
            var api = Erp();
            // Stocks and top entries are fetched once and matched to each product in memory.
            var stocks = api.Stocks();
            var tops = api.ProductTops();
            var rows = api.Products().Select(p =>
            {
                // own holds all of this product's stocks. With none, StockQuantity is 0 and
                // SellPrice is 0.
                var own = stocks.Where(s => s.ProductId == p.ProductId).ToList();
                // Only stocks that have a gold weight count toward the range. For example, stocks
                // of 2.1, none and 3.4 give a minimum of 2.1 and a maximum of 3.4.
                var weights = own.Where(s => s.GoldWeight.HasValue).Select(s => s.GoldWeight.Value).ToList();
                return new ProductRow
                {
                    ProductId = p.ProductId,
                    ProductIntId = p.ProductIntId ?? 0,
                    GoodsNo = p.ProductCode,
                    Title = p.ProductName,
                    ProductName = p.ProductName,
                    CategoryId = p.CategoryId,
                    CategoryItemId = p.CategoryItemId,
                    ClassificationId = p.ClassificationId,
                    GoldTypeId = p.GoldTypeId,
                    GoldTypeName = p.GoldTypeName,
                    PriceMechanismId = p.PriceMechanismId,
                    Tags = p.Tags,
                    TagItemId = (p.Tags ?? "").Split(',').FirstOrDefault(),
                    CoverPicture = p.ImageUrl,
                    GoldWeight = p.GoldWeight ?? 0,
                    MinGoldWeight = weights.Count > 0 ? weights.Min() : p.GoldWeight ?? 0,
                    MaxGoldWeight = weights.Count > 0 ? weights.Max() : p.GoldWeight ?? 0,
                    SaleFeePrice = p.WorkFee ?? 0,
                    SaleOtherFeePrice = p.OtherFee ?? 0,
                    OtherFeePrice = p.OtherFee ?? 0,
                    SellPrice = own.Min(s => s.CostPrice) ?? 0, // 供货价：现货的最低成本价
                    MainStoneMark = p.InlayMark == 1 ? 1 : 2,
                    StockQuantity = own.Sum(s => s.Nums ?? 1),
                    Nums = 1,
                    TopEnCode = tops.FirstOrDefault(t => t.ProductId == p.ProductId)?.EnCode,
                    SortCode = p.SortCode ?? 0,
                    CreateDate = p.CreateDate
                };
            }).ToList();
            // Shorthand for reading one condition field through Values.
            Func<string, List<string>> v = name => Values(search, name);
            var categoryIds = v("CategoryId");
            var categoryItemIds = v("CategoryItemId");
            var classificationIds = v("ClassificationId");
            // GoldTypeId and GoldTypeItemId are merged, as are GoodsNos and GoodsNo below, so
            // either name filters the same column.
            var goldTypeIds = v("GoldTypeId").Concat(v("GoldTypeItemId")).ToList();
            var tagIds = v("TagItemId");
            var productIds = v("ProductId");
            var notIds = v("NotProductId");
            var goodsNos = v("GoodsNos").Concat(v("GoodsNo")).ToList();
            var priceMechanismIds = v("PriceMechanismIds");
            string keyword = search["SearchString"]?.ToString();
            string collectorId = search["CollectorId"]?.ToString();
            // A missing field gives 0, which turns that filter off.
            int mainStoneMark = search["MainStoneMark"]?.ToString().ToInt() ?? 0;
            double start = search["GoldWeightStart"]?.ToString().ToDouble() ?? 0;
            double end = search["GoldWeightEnd"]?.ToString().ToDouble() ?? 0;
            var topIds = v("ProductTopId");
            // The collector filter reads the user's collections from the database and keeps only
            // those product IDs. It runs before the other conditions.
            if (collectorId.IsNotEmpty())
            {
                var collected = Db().FindList<CustomerCollectionEntity>(t => t.UserId == collectorId).Select(t => t.ProductId).ToList();
                rows = rows.Where(r => collected.Contains(r.ProductId)).ToList();
            }
            // An empty list switches its condition off, while NotProductId always excludes. A row
            // passes the tag condition when any of its tags is asked for. The keyword is a
            // substring match on Title or GoodsNo. Gold weight is an overlap test: stocks of 2 to
            // 5 pass a range of 4 to 8 because 5 >= 4 and 2 <= 8. A bound at or below 0 is
            // ignored.
            return rows.Where(r => (categoryIds.Count == 0 || categoryIds.Contains(r.CategoryId))
                && (categoryItemIds.Count == 0 || categoryItemIds.Contains(r.CategoryItemId))
                && (classificationIds.Count == 0 || classificationIds.Contains(r.ClassificationId))
                && (goldTypeIds.Count == 0 || goldTypeIds.Contains(r.GoldTypeId))
                && (tagIds.Count == 0 || (r.Tags ?? "").Split(',').Any(t => tagIds.Contains(t)))
                && (productIds.Count == 0 || productIds.Contains(r.ProductId))
                && !notIds.Contains(r.ProductId)
                && (goodsNos.Count == 0 || goodsNos.Contains(r.GoodsNo))
                && (priceMechanismIds.Count == 0 || priceMechanismIds.Contains(r.PriceMechanismId))
                && (topIds.Count == 0 || tops.Any(t => t.ProductId == r.ProductId && topIds.Contains(t.EnCode)))
                && (keyword.IsEmpty() || (r.Title ?? "").Contains(keyword) || (r.GoodsNo ?? "").Contains(keyword))
                && (mainStoneMark == 0 || r.MainStoneMark == mainStoneMark)
                && (start <= 0 || r.MaxGoldWeight >= start)
                && (end <= 0 || r.MinGoldWeight <= end)).ToList();
        }

        /// <summary>
        /// 排序分页（sidx 为字段名；未给出时按排序号、创建时间倒序）
        /// </summary>
        public static List<ProductRow> PageRows(List<ProductRow> rows, Pagination pagination)
        {
            // Without pagination, all rows are returned in the default order: SortCode ascending,
            // then newest CreateDate first.
            if (pagination == null)
            {
                return rows.OrderBy(r => r.SortCode).ThenByDescending(r => r.CreateDate).ToList();
            }
            // records is set to the full count before paging, so the caller gets the total.
            pagination.records = rows.Count;
            // Only the first word of sidx, up to a space or comma, names the sort property,
            // matched without regard to case; "SellPrice desc" picks SellPrice. Direction comes
            // from sord alone. An unknown name falls back to the default order.
            var prop = typeof(ProductRow).GetProperties().FirstOrDefault(p => string.Equals(p.Name, (pagination.sidx ?? "").Split(' ', ',')[0], StringComparison.OrdinalIgnoreCase));
            IEnumerable<ProductRow> sorted = prop == null
                ? rows.OrderBy(r => r.SortCode).ThenByDescending(r => r.CreateDate)
                : (string.Equals(pagination.sord, "desc", StringComparison.OrdinalIgnoreCase) ? rows.OrderByDescending(r => prop.GetValue(r)) : rows.OrderBy(r => prop.GetValue(r)));
            // When not positive, page size defaults to 20 and page to 1. Page 3 with size 20 skips
            // 40 rows.
            int size = pagination.rows > 0 ? pagination.rows : 20;
            int page = pagination.page > 0 ? pagination.page : 1;
            return sorted.Skip((page - 1) * size).Take(size).ToList();
        }

        /// <summary>
        /// 行转为模型
        /// </summary>
        public static List<T> MapRows<T>(IEnumerable<object> rows) where T : new()
        {
            // Each row is copied into a new T by Learun.Util.Extensions.Mapper; the list is
            // materialized.
            return rows.Select(r =>
            {
                var model = new T();
                Learun.Util.Extensions.Mapper(r, ref model);
                return model;
            }).ToList();
        }
    }
}
