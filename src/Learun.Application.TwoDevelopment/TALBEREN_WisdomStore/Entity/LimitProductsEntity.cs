using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// LimitProductsEntity
    /// </summary>
    [Table("TJ_WisdomStore_LimitProducts")]
    public partial class LimitProductsEntity
    {
        /// <summary>
        /// DataId
        /// </summary>
        [Key]
        public string DataId { get; set; }
        /// <summary>
        /// PriceValue
        /// </summary>
        public double? PriceValue { get; set; }
        /// <summary>
        /// LimitProductId
        /// </summary>
        public string LimitProductId { get; set; }
        /// <summary>
        /// DataCategory
        /// </summary>
        public int? DataCategory { get; set; }
        /// <summary>
        /// SpecialMainId
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// MarketPrice
        /// </summary>
        public decimal? MarketPrice { get; set; }
    }
}
