using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResClientAddPriceBatchEntity
    /// </summary>
    public class ResClientAddPriceBatchEntity
    {
            /// <summary>
        /// ClientAddPriceBatchId
        /// </summary>
        public string ClientAddPriceBatchId { get; set; }
        /// <summary>
        /// ClientAddPriceId
        /// </summary>
        public string ClientAddPriceId { get; set; }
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
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// PriceSonAddName
        /// </summary>
        public string PriceSonAddName { get; set; }
}
}
