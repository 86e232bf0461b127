using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品列表参数
    /// </summary>
    public class ReqProductList
    {
        public Pagination Pagination { get; set; }
        public ProductSearch ProductSearch { get; set; }
        /// <summary>
        /// 设备类型
        /// </summary>
        public string Device { get; set; }
    }

    /// <summary>
    /// 商品查询条件
    /// </summary>
    public class ProductSearch
    {
        public string CustomerId { get; set; }
        /// <summary>
        /// 关键字（标题、款号）
        /// </summary>
        public string SearchString { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public List<string> ProductId { get; set; }
        /// <summary>
        /// 主石标志（0全部 2活动商品）
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// 专题ID
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// 最小库存
        /// </summary>
        public int? MinStockQuantity { get; set; }
    }

    /// <summary>
    /// 商品
    /// </summary>
    public class ResProductList
    {
        public string ProductId { get; set; }
        public string Title { get; set; }
        public string GoodsNo { get; set; }
        public string CoverPicture { get; set; }
        public int? MainStoneMark { get; set; }
        public string MaterialId { get; set; }
        public int StockQuantity { get; set; }
        public double SellPrice { get; set; }
        public double MaxSellPeice { get; set; }
        public double MaxCostPrice { get; set; }
        public double MinGoldWeight { get; set; }
        public double MaxGoldWeight { get; set; }
        public List<NormalTag> Tags { get; set; }
        public DateTime? CreateDate { get; set; }
    }
}
