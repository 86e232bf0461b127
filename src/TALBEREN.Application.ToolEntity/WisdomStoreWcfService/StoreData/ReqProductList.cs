using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductList
    /// </summary>
    public class ReqProductList
    {
            /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// Device
        /// </summary>
        public int Device { get; set; }
        /// <summary>
        /// Pagination
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
        /// <summary>
        /// ProductSearch
        /// </summary>
        public ProductSearch ProductSearch { get; set; }
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int MainStoneMark { get; set; }
}
}
