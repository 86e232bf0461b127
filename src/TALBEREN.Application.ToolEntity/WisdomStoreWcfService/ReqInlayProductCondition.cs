using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqInlayProductCondition
    /// </summary>
    public partial class ReqInlayProductCondition
    {
        /// <summary>
        /// ProductSearch
        /// </summary>
        public InlayProductSearch ProductSearch { get; set; }
    }
}
