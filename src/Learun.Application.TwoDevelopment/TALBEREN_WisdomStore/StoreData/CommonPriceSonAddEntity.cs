using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonPriceSonAddEntity
    /// </summary>
    public partial class CommonPriceSonAddEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonPriceSonAddId { get; set; }
            /// <summary>
        /// AddPriceCategory
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// StartSearch
        /// </summary>
        public decimal? StartSearch { get; set; }
        /// <summary>
        /// EndSearch
        /// </summary>
        public decimal? EndSearch { get; set; }
        /// <summary>
        /// AddPriceValue
        /// </summary>
        public decimal? AddPriceValue { get; set; }
}
}
