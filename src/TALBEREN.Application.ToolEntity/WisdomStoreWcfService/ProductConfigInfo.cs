using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ProductConfigInfo
    /// </summary>
    public partial class ProductConfigInfo
    {
        /// <summary>
        /// StockQuantity
        /// </summary>
        public int? StockQuantity { get; set; }
        /// <summary>
        /// LimitProductId
        /// </summary>
        public string LimitProductId { get; set; }
        /// <summary>
        /// DataId
        /// </summary>
        public string DataId { get; set; }
        /// <summary>
        /// DataCategory
        /// </summary>
        public int? DataCategory { get; set; }
        /// <summary>
        /// SpecialMainId
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// PriceValue
        /// </summary>
        public double? PriceValue { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// CoverPicture
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// MaxGoldWeight
        /// </summary>
        public double? MaxGoldWeight { get; set; }
        /// <summary>
        /// MinGoldWeight
        /// </summary>
        public double? MinGoldWeight { get; set; }
        /// <summary>
        /// OriginalPrice
        /// </summary>
        public double? OriginalPrice { get; set; }
        /// <summary>
        /// MarketPrice
        /// </summary>
        public decimal? MarketPrice { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// CostPrice
        /// </summary>
        public double? CostPrice { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public List<NormalTag> Tags { get; set; }
        /// <summary>
        /// DiscountType
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public double? SellPrice { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
    }
}
