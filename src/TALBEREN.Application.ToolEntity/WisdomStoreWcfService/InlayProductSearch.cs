using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// InlayProductSearch
    /// </summary>
    public partial class InlayProductSearch
    {
        /// <summary>
        /// ProductId
        /// </summary>
        public List<string> ProductId { get; set; }
        /// <summary>
        /// Platform
        /// </summary>
        public int? Platform { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// GoldTypeItemId
        /// </summary>
        public List<string> GoldTypeItemId { get; set; }
        /// <summary>
        /// ClassificationId
        /// </summary>
        public List<string> ClassificationId { get; set; }
        /// <summary>
        /// StoneWeights
        /// </summary>
        public List<decimal> StoneWeights { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public List<string> PriceAddId { get; set; }
        /// <summary>
        /// TagItemId
        /// </summary>
        public List<string> TagItemId { get; set; }
        /// <summary>
        /// PriceMechanismIds
        /// </summary>
        public List<string> PriceMechanismIds { get; set; }

        /// <summary>
        /// CategoryId
        /// </summary>
        public List<string> CategoryId { get; set; }
        /// <summary>
        /// CategoryItemId
        /// </summary>
        public List<string> CategoryItemId { get; set; }
        /// <summary>
        /// SpecialTypeId
        /// </summary>
        public List<string> SpecialTypeId { get; set; }
        /// <summary>
        /// ProductTopId
        /// </summary>
        public List<string> ProductTopId { get; set; }
        /// <summary>
        /// CollectorId
        /// </summary>
        public string CollectorId { get; set; }
        /// <summary>
        /// GoldWeightEnd
        /// </summary>
        public double? GoldWeightEnd { get; set; }
        /// <summary>
        /// SizeStrStart
        /// </summary>
        public string SizeStrStart { get; set; }
        /// <summary>
        /// SizeStrEnd
        /// </summary>
        public string SizeStrEnd { get; set; }
        /// <summary>
        /// SearchString
        /// </summary>
        public string SearchString { get; set; }
        /// <summary>
        /// GoldWeightStart
        /// </summary>
        public double? GoldWeightStart { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// GoodsMark
        /// </summary>
        public string GoodsMark { get; set; }
        /// <summary>
        /// HideKeys
        /// </summary>
        public List<string> HideKeys { get; set; }
    }
}
