using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResStoreProductList
    /// </summary>
    public class ResStoreProductList
    {
            /// <summary>
        /// CreateDate
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// WinProduct
        /// </summary>
        public ResProductList WinProduct { get; set; }
}
}
