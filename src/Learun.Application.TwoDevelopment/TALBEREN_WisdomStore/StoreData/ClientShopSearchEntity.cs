using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientShopSearchEntity
    /// </summary>
    [Table("STORE_ClientShopSearch")]
    public class ClientShopSearchEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientShopSearchId { get; set; }
            /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// CustomerShopSearchId
        /// </summary>
        public string CustomerShopSearchId { get; set; }
        /// <summary>
        /// FeePriceMark
        /// </summary>
        public int? FeePriceMark { get; set; }
        /// <summary>
        /// GoldPriceMark
        /// </summary>
        public int? GoldPriceMark { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// GoldWeightJson
        /// </summary>
        public string GoldWeightJson { get; set; }
        /// <summary>
        /// GoldWeightMark
        /// </summary>
        public int? GoldWeightMark { get; set; }
        /// <summary>
        /// GoldWeightShopMark
        /// </summary>
        public int? GoldWeightShopMark { get; set; }
        /// <summary>
        /// MaxGoldWeight
        /// </summary>
        public double? MaxGoldWeight { get; set; }
        /// <summary>
        /// MinGoldWeight
        /// </summary>
        public double? MinGoldWeight { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// PriceAddMark
        /// </summary>
        public int? PriceAddMark { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
}
}
