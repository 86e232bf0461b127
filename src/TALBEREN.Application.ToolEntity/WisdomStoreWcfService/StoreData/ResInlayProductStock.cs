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
        /// Clarity
        /// </summary>
        public string Clarity { get; set; }
        /// <summary>
        /// Color
        /// </summary>
        public string Color { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public double SellPrice { get; set; }
        /// <summary>
        /// StockSize
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// StoneWeight
        /// </summary>
        public double StoneWeight { get; set; }
        /// <summary>
        /// StoneWeightName
        /// </summary>
        public string StoneWeightName { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public double GoldPrice { get; set; }
        /// <summary>
        /// GoodsParameters
        /// </summary>
        public string GoodsParameters { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int MainStoneMark { get; set; }
        /// <summary>
        /// MarketPrice
        /// </summary>
        public double? MarketPrice { get; set; }
        /// <summary>
        /// OriginalPrice
        /// </summary>
        public double OriginalPrice { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// SaleOtherFeePrice
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
        /// <summary>
        /// SpecialMark
        /// </summary>
        public int SpecialMark { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
    }
}
