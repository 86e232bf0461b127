using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResInlayProductList
    /// </summary>
    public partial class ResInlayProductList : ProductModel
    {
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
    }
}
