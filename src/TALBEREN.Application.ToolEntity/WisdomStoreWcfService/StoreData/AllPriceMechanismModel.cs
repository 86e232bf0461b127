using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// AllPriceMechanismModel
    /// </summary>
    public partial class AllPriceMechanismModel
    {
        /// <summary>
        /// FeeOpenMark
        /// </summary>
        public int FeeOpenMark { get; set; }
        /// <summary>
        /// GoldTypePriceBase
        /// </summary>
        public string GoldTypePriceBase { get; set; }
        /// <summary>
        /// GoldWeightShopMark
        /// </summary>
        public int GoldWeightShopMark { get; set; }
        /// <summary>
        /// GroupGoldWeight
        /// </summary>
        public decimal? GroupGoldWeight { get; set; }
        /// <summary>
        /// PriceAddMode
        /// </summary>
        public int? PriceAddMode { get; set; }
        /// <summary>
        /// CostAccessoriesList
        /// </summary>
        public List<PriceMechanismIntervalModel> CostAccessoriesList { get; set; }
        /// <summary>
        /// CostLaborList
        /// </summary>
        public List<PriceMechanismIntervalModel> CostLaborList { get; set; }
        /// <summary>
        /// CostRateList
        /// </summary>
        public List<PriceMechanismIntervalModel> CostRateList { get; set; }
        /// <summary>
        /// FeeCategoryMode
        /// </summary>
        public int FeeCategoryMode { get; set; }
        /// <summary>
        /// GoldPriceCategory
        /// </summary>
        public int GoldPriceCategory { get; set; }
        /// <summary>
        /// GoldPriceUnitA
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// GoldPriceUnitB
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
    }
}
