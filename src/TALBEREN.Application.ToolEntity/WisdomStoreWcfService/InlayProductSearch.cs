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
        /// Platform
        /// </summary>
        public int? Platform { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public List<string> PriceAddId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// HideKeys
        /// </summary>
        public List<string> HideKeys { get; set; }
    }
}
