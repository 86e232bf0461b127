using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProduct
    /// </summary>
    public partial class ResProduct : ProductModel
    {
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
    }
}
