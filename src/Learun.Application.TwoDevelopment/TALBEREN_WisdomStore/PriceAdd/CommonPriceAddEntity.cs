using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonPriceAddEntity
    /// </summary>
    public partial class CommonPriceAddEntity
    {
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// DefaultModel
        /// </summary>
        public int? DefaultModel { get; set; }
        /// <summary>
        /// DefaultCateogry
        /// </summary>
        public int? DefaultCateogry { get; set; }
        /// <summary>
        /// GoldPriceCategory
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// GoldPriceUnitA
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// GoldPriceUnitB
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }

        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
