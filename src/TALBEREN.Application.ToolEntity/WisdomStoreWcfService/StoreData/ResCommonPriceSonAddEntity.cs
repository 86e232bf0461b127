using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCommonPriceSonAddEntity
    /// </summary>
    public class ResCommonPriceSonAddEntity
    {
            /// <summary>
        /// CommonPriceSonAddId
        /// </summary>
        public string CommonPriceSonAddId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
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
        /// <summary>
        /// PriceSonAddName
        /// </summary>
        public string PriceSonAddName { get; set; }
}
}
