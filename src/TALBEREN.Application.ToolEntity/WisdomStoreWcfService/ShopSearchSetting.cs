using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ShopSearchSetting
    /// </summary>
    public partial class ShopSearchSetting
    {
        /// <summary>
        /// GoldWeightList
        /// </summary>
        public List<GoldWeightItem> GoldWeightList { get; set; }
        /// <summary>
        /// GoldWeightMark
        /// </summary>
        public int? GoldWeightMark { get; set; }
        /// <summary>
        /// GoldWeightShopMark
        /// </summary>
        public int? GoldWeightShopMark { get; set; }
        /// <summary>
        /// GoldPriceMark
        /// </summary>
        public int? GoldPriceMark { get; set; }
        /// <summary>
        /// FeePriceMark
        /// </summary>
        public int? FeePriceMark { get; set; }
        /// <summary>
        /// PriceAddMark
        /// </summary>
        public int? PriceAddMark { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// ClassificationId
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// MinGoldWeight
        /// </summary>
        public decimal? MinGoldWeight { get; set; }
        /// <summary>
        /// MaxGoldWeight
        /// </summary>
        public decimal? MaxGoldWeight { get; set; }

        /// <summary>
        /// CustomerShopSearchId
        /// </summary>
        public string CustomerShopSearchId { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// GoldWeightJson
        /// </summary>
        public string GoldWeightJson { get; set; }
        /// <summary>
        /// BrandMark
        /// </summary>
        public bool BrandMark { get; set; }

        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 主键
        /// </summary>
        public string ShopSearchSettingId { get; set; }
    }
}
