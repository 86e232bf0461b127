using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonPriceSonAddEntity
    /// </summary>
    [Table("STORE_CommonPriceSonAdd")]
    public class CommonPriceSonAddEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonPriceSonAddId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
    }
}
