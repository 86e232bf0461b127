using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductGenusModel
    /// </summary>
    public partial class ResProductGenusModel
    {
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// ProductList
        /// </summary>
        public List<ResProductList> ProductList { get; set; }
    }
}
