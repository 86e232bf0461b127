using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqInlayProductListCondition
    /// </summary>
    public partial class ReqInlayProductListCondition
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// ProductSearch
        /// </summary>
        public InlayProductSearch ProductSearch { get; set; }
    }
}
