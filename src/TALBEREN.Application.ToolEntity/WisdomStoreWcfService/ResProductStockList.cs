using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductStockList
    /// </summary>
    public partial class ResProductStockList : ProductModel
    {
        /// <summary>
        /// GoodsParameters
        /// </summary>
        public string GoodsParameters { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public double SellPrice { get; set; }
        /// <summary>
        /// GoldWeight
        /// </summary>
        public double GoldWeight { get; set; }
        /// <summary>
        /// SaleOtherFeePrice
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public double? GoldPrice { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// RealGoldWeight
        /// </summary>
        public double? RealGoldWeight { get; set; }

        /// <summary>
        /// Four9ToThree9Mark
        /// </summary>
        public int? Four9ToThree9Mark { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// OriginalPrice
        /// </summary>
        public double? OriginalPrice { get; set; }
        /// <summary>
        /// MarketPrice
        /// </summary>
        public decimal? MarketPrice { get; set; }
    }
}
