using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// InlayProductSearch
    /// </summary>
    public class InlayProductSearch
    {
            /// <summary>
        /// MainStoneMark
        /// </summary>
        public int MainStoneMark { get; set; }
        /// <summary>
        /// Platform
        /// </summary>
        public int Platform { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public List<string> ProductId { get; set; }
}
}
