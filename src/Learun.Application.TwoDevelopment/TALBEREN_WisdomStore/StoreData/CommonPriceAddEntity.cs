using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonPriceAddEntity
    /// </summary>
    [Table("STORE_CommonPriceAdd")]
    public class CommonPriceAddEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonPriceAddId { get; set; }
            /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// DefaultCateogry
        /// </summary>
        public int? DefaultCateogry { get; set; }
        /// <summary>
        /// DefaultModel
        /// </summary>
        public int? DefaultModel { get; set; }
        /// <summary>
        /// GoldPriceCategory
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// PriceAddName
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// GoldPriceUnitA
        /// </summary>
        public string GoldPriceUnitA { get; set; }
        /// <summary>
        /// GoldPriceUnitB
        /// </summary>
        public string GoldPriceUnitB { get; set; }
}
}
