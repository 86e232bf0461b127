using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店商品
    /// </summary>
    public class StoreProductBLL
    {
        /// <summary>
        /// 按条件分页获取门店商品
        /// </summary>
        public IEnumerable<ResProductList> GetProductList(Pagination pagination, ProductSearch search)
        {
            string customerId = search.CustomerId;
            string keyword = search.SearchString;
            List<string> ids = search.ProductId != null && search.ProductId.Count > 0 ? search.ProductId : null;
            int minStock = search.MinStockQuantity ?? 0;
            var list = WisdomStoreRepository.Open().FindList<StoreProductEntity>(t =>
                t.EnabledMark != 0
                && (customerId == null || t.CustomerId == customerId)
                && (ids == null || ids.Contains(t.ProductId))
                && (t.StockQuantity ?? 0) >= minStock
                && (keyword == null || keyword == "" || (t.Title ?? "").Contains(keyword) || (t.GoodsNo ?? "").Contains(keyword))).Select(t => new ResProductList
                {
                    ProductId = t.ProductId,
                    Title = t.Title,
                    GoodsNo = t.GoodsNo,
                    CoverPicture = t.CoverPicture,
                    MainStoneMark = t.MainStoneMark,
                    MaterialId = t.MaterialId,
                    StockQuantity = t.StockQuantity ?? 0,
                    SellPrice = t.SellPrice ?? 0,
                    MaxSellPeice = t.SellPrice ?? 0,
                    MaxCostPrice = t.CostPrice ?? 0,
                    MinGoldWeight = t.MinGoldWeight ?? 0,
                    MaxGoldWeight = t.MaxGoldWeight ?? 0,
                    CreateDate = t.CreateDate
                });
            return QueryJson.Page(list, pagination);
        }
    }
}
