using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqInlayProductListCondition
    /// </summary>
    public class ReqInlayProductListCondition
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// ProductSearch
        /// </summary>
        public ProductSearch ProductSearch { get; set; }
    }
}
