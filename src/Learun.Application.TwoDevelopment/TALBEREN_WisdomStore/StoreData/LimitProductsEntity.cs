using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// LimitProductsEntity
    /// </summary>
    [Table("TJ_WisdomStore_LimitProducts")]
    public class LimitProductsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string LimitProductsId { get; set; }
        /// <summary>
        /// DataCategory
        /// </summary>
        public int? DataCategory { get; set; }
        /// <summary>
        /// DataId
        /// </summary>
        public string DataId { get; set; }
        /// <summary>
        /// LimitProductId
        /// </summary>
        public string LimitProductId { get; set; }
        /// <summary>
        /// MarketPrice
        /// </summary>
        public double? MarketPrice { get; set; }
        /// <summary>
        /// PriceValue
        /// </summary>
        public double? PriceValue { get; set; }
        /// <summary>
        /// SpecialMainId
        /// </summary>
        public string SpecialMainId { get; set; }
    }
}
