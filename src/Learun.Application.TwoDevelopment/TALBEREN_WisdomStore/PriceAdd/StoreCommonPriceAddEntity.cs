using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 附加费（金料类别）
    /// </summary>
    [Table("TJ_WisdomStore_CommonPriceAdd")]
    public partial class StoreCommonPriceAddEntity
    {
        /// <summary>
        /// 附加费ID
        /// </summary>
        [Key]
        public string PriceAddId { get; set; }

        /// <summary>
        /// 附加费名称
        /// </summary>
        public string PriceAddName { get; set; }

        /// <summary>
        /// 所属门店客户ID（空为公共）
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
