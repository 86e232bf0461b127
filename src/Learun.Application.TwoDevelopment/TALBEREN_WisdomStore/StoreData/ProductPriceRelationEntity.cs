using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ProductPriceRelationEntity
    /// </summary>
    [Table("TJ_WisdomStore_ProductPriceRelation")]
    public class ProductPriceRelationEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ProductPriceRelationId { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// ClassificationId
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// ParameterA
        /// </summary>
        public string ParameterA { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// ParameterB
        /// </summary>
        public string ParameterB { get; set; }
    }
}
