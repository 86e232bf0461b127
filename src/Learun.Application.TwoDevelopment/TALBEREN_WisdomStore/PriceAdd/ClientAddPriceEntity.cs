using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientAddPriceEntity
    /// </summary>
    [Table("TJ_WisdomStore_ClientAddPrice")]
    public partial class ClientAddPriceEntity : WisdomStoreEntityBase
    {
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// AddPriceModel
        /// </summary>
        public int? AddPriceModel { get; set; }
        /// <summary>
        /// AddPriceCategory
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// ClientAddPriceId
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// CustomMark
        /// </summary>
        public int? CustomMark { get; set; }
        /// <summary>
        /// PriceAddName
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// WorkFeeCategory
        /// </summary>
        public int? WorkFeeCategory { get; set; }
        /// <summary>
        /// GoldPriceCategory
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// GoldPriceUnitA
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// GoldPriceUnitB
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }
        /// <summary>
        /// CategoryItemId
        /// </summary>
        public string CategoryItemId { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// Mark
        /// </summary>
        public int? Mark { get; set; }
        /// <summary>
        /// GroupGoldWeight
        /// </summary>
        public decimal? GroupGoldWeight { get; set; }
        /// <summary>
        /// AccessoryAddPrice
        /// </summary>
        public decimal? AccessoryAddPrice { get; set; }
    }
}
