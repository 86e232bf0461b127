using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqInlayProductList
    /// </summary>
    public class ReqInlayProductList
    {
        /// <summary>
        /// Pagination
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
        /// <summary>
        /// ProductSearch
        /// </summary>
        public ProductSearch ProductSearch { get; set; }
    }
}
