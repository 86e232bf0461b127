using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// PriceMechanismDetailEntity
    /// </summary>
    [Table("TJ_WisdomStore_PriceMechanismDetail")]
    public class PriceMechanismDetailEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string PriceMechanismDetailId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// CostAccessoriesJson
        /// </summary>
        public string CostAccessoriesJson { get; set; }
        /// <summary>
        /// CostLaborJson
        /// </summary>
        public string CostLaborJson { get; set; }
        /// <summary>
        /// CostRateJson
        /// </summary>
        public string CostRateJson { get; set; }
    }
}
