using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 系统加价品类（采购品类）
    /// </summary>
    [Table("TalberenZJ_CommonV2PriceAdd")]
    public partial class CommonV2PriceAddEntity
    {
        /// <summary>
        /// 加价品类ID（PriceAddId）
        /// </summary>
        [Key]
        public string BuyCategoryId { get; set; }
        /// <summary>
        /// 品类名称
        /// </summary>
        public string BuyCategoryName { get; set; }
        /// <summary>
        /// 大类（0素金 1钻石 3综合 4配套）
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 不区分成色标识（1不区分）
        /// </summary>
        public int? GoldTypeIdMark { get; set; }
        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// CoverImage
        /// </summary>
        public string CoverImage { get; set; }
    }
}
