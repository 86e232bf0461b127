using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// AddPriceBatchModel
    /// </summary>
    public partial class AddPriceBatchModel
    {
        /// <summary>
        /// ClientAddPriceId
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// AddPriceCategory
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// EndSearch
        /// </summary>
        public decimal? EndSearch { get; set; }
        /// <summary>
        /// StartSearch
        /// </summary>
        public decimal? StartSearch { get; set; }
        /// <summary>
        /// AddPriceValue
        /// </summary>
        public decimal? AddPriceValue { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// ClientAddPriceBatchId
        /// </summary>
        public string ClientAddPriceBatchId { get; set; }
    }
}
