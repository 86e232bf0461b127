using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ClientAddPriceModel
    /// </summary>
    public partial class ClientAddPriceModel
    {
        /// <summary>
        /// AddPriceModel
        /// </summary>
        public int? AddPriceModel { get; set; }
        /// <summary>
        /// AddPriceCategory
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// GoldPriceCategory
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// BaseGoldPrice
        /// </summary>
        public decimal? BaseGoldPrice { get; set; }
        /// <summary>
        /// GoldPriceUnitA
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// UnitASalePrice
        /// </summary>
        public decimal? UnitASalePrice { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// DefaultValue
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// GoldPriceUnitB
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }
        /// <summary>
        /// AddPriceBatchList
        /// </summary>
        public List<AddPriceBatchModel> AddPriceBatchList { get; set; }
        /// <summary>
        /// AddPriceBatchList2
        /// </summary>
        public List<AddPriceBatchModel> AddPriceBatchList2 { get; set; }
        /// <summary>
        /// AddPriceBatchList11
        /// </summary>
        public List<AddPriceBatchModel> AddPriceBatchList11 { get; set; }
        /// <summary>
        /// AddPriceBatchList12
        /// </summary>
        public List<AddPriceBatchModel> AddPriceBatchList12 { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// GroupGoldWeight
        /// </summary>
        public double? GroupGoldWeight { get; set; }
        /// <summary>
        /// AccessoryAddPrice
        /// </summary>
        public decimal? AccessoryAddPrice { get; set; }
        /// <summary>
        /// ClientAddPriceId
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// PriceAddName
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// ShopSearchSetting
        /// </summary>
        public ShopSearchSetting ShopSearchSetting { get; set; }
        /// <summary>
        /// CustomMark
        /// </summary>
        public int? CustomMark { get; set; }
        /// <summary>
        /// WorkFeeCategory
        /// </summary>
        public int? WorkFeeCategory { get; set; }
    }
}
