using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientAddPriceEntity
    /// </summary>
    [Table("STORE_ClientAddPrice")]
    public class ClientAddPriceEntity
    {
            /// <summary>
        /// AccessoryAddPrice
        /// </summary>
        public decimal? AccessoryAddPrice { get; set; }
        /// <summary>
        /// AddPriceCategory
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// AddPriceModel
        /// </summary>
        public int? AddPriceModel { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// ClientAddPriceId
        /// </summary>
        [Key]
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// CustomMark
        /// </summary>
        public int? CustomMark { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// GoldPriceCategory
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// GoldPriceUnitA
        /// </summary>
        public string GoldPriceUnitA { get; set; }
        /// <summary>
        /// GoldPriceUnitB
        /// </summary>
        public string GoldPriceUnitB { get; set; }
        /// <summary>
        /// GroupGoldWeight
        /// </summary>
        public double? GroupGoldWeight { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// PriceAddName
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// WorkFeeCategory
        /// </summary>
        public int? WorkFeeCategory { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
}
}
