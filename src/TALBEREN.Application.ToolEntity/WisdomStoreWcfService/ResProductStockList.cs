using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductStockList
    /// </summary>
    public partial class ResProductStockList : ProductModel
    {
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
    }
}
