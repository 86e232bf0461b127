using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 加价品类与基础金价的对应
    /// </summary>
    [Table("TJ_WisdomStore_ProductPriceRelation")]
    public partial class ProductPriceRelationEntity
    {
        /// <summary>
        /// 加价品类ID
        /// </summary>
        [Key]
        public string PriceAddId { get; set; }
        /// <summary>
        /// 基础金价名称（BaseAU/AU750/BasePT...）
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// 价格机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// ClassificationId
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// ParameterB
        /// </summary>
        public string ParameterB { get; set; }
    }
}
