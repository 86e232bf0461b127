using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 系统加价品类的成色设置
    /// </summary>
    [Table("TalberenZJ_CommonV2GoldTypePriceAdd")]
    public partial class CommonV2GoldTypePriceAddEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string GoldTypePriceAddId { get; set; }
        /// <summary>
        /// 加价品类ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 成色名称
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// 基础金价名称（BaseAU/AU750/BasePT...）
        /// </summary>
        public string GoldTypePriceBase { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
