using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqInlayProductCondition
    /// </summary>
    public class ReqInlayProductCondition
    {
        /// <summary>
        /// ProductSearch
        /// </summary>
        public InlayProductSearch ProductSearch { get; set; }
    }
}
