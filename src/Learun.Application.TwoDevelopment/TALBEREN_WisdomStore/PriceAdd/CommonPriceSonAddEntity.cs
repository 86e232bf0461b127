using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonPriceSonAddEntity
    /// </summary>
    [Table("TJ_WisdomStore_CommonPriceSonAdd")]
    public partial class CommonPriceSonAddEntity
    {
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
