using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 金料金额关系
    /// </summary>
    [Table("TJ_WisdomStore_ProductPriceRelation")]
    public partial class ProductPriceRelationEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ProductPriceRelationId { get; set; }

        /// <summary>
        /// 金料金额ID
        /// </summary>
        public string PriceAddId { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 大类ID
        /// </summary>
        public string ClassificationId { get; set; }

        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// 金料名称
        /// </summary>
        public string ParameterA { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string ParameterB { get; set; }

        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
