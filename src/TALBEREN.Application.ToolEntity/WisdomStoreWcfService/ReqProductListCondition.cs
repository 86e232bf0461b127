using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductListCondition
    /// </summary>
    public partial class ReqProductListCondition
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
