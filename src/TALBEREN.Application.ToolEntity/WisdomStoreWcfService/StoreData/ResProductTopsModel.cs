using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductTopsModel
    /// </summary>
    public class ResProductTopsModel
    {
            /// <summary>
        /// ProductTopsId
        /// </summary>
        public string ProductTopsId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// ProductTopId
        /// </summary>
        public string ProductTopId { get; set; }
}
}
