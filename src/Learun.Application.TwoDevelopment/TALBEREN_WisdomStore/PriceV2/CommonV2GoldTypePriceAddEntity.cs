using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 系统加价品类的成色设置
    /// </summary>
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
        /// 成色名称
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
