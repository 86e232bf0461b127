using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// DataCenterV3
    /// </summary>
    public class DataCenterV3
    {
            /// <summary>
        /// GetAccountInfo
        /// </summary>
        public string GetAccountInfo { get; set; }
        /// <summary>
        /// GetProductList
        /// </summary>
        public LIST? GetProductList { get; set; }
}
}
