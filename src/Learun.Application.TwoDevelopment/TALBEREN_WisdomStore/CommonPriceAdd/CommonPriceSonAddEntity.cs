using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 附加费子项
    /// </summary>
    [Table("TJ_WisdomStore_CommonPriceSonAdd")]
    public partial class CommonPriceSonAddEntity
    {
        /// <summary>
        /// 子项ID
        /// </summary>
        [Key]
        public string PriceSonAddId { get; set; }

        /// <summary>
        /// 附加费ID
        /// </summary>
        public string PriceAddId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string PriceSonAddName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
