using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResInlayProductStock
    /// </summary>
    public partial class ResInlayProductStock
    {
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// OriginalPrice
        /// </summary>
        public double? OriginalPrice { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public double SellPrice { get; set; }
        /// <summary>
        /// MarketPrice
        /// </summary>
        public decimal? MarketPrice { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public double? GoldPrice { get; set; }
        /// <summary>
        /// SaleOtherFeePrice
        /// </summary>
        public double? SaleOtherFeePrice { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// GoldWeight
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// GoodsParameters
        /// </summary>
        public string GoodsParameters { get; set; }
        /// <summary>
        /// StockSize
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// StoneWeight
        /// </summary>
        public decimal StoneWeight { get; set; }
        /// <summary>
        /// Clarity
        /// </summary>
        public string Clarity { get; set; }
        /// <summary>
        /// Color
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// StoneWeightName
        /// </summary>
        public string StoneWeightName { get; set; }
    }
}
