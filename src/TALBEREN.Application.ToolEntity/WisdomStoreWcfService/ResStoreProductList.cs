using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResStoreProductList
    /// </summary>
    public partial class ResStoreProductList
    {
        /// <summary>
        /// WinProduct
        /// </summary>
        public ResProductList WinProduct { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public string CreateDate { get; set; }
    }
}
