using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// FlashSaleInfo
    /// </summary>
    public partial class FlashSaleInfo
    {
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// PriceValue
        /// </summary>
        public double? PriceValue { get; set; }
        /// <summary>
        /// DiscountType
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// EndDate
        /// </summary>
        public string EndDate { get; set; }
        /// <summary>
        /// MarketPrice
        /// </summary>
        public decimal? MarketPrice { get; set; }
        /// <summary>
        /// LimitSecond
        /// </summary>
        public int? LimitSecond { get; set; }
        /// <summary>
        /// DiscountedPrice
        /// </summary>
        public double? DiscountedPrice { get; set; }
        /// <summary>
        /// DetailBackdrop
        /// </summary>
        public string DetailBackdrop { get; set; }

        /// <summary>
        /// OriginalPrice
        /// </summary>
        public double? OriginalPrice { get; set; }
    }
}
