using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResInlayProductStock
    /// </summary>
    public partial class ResInlayProductStock
    {
        /// <summary>
        /// GoldWeight
        /// </summary>
        public double? GoldWeight { get; set; }
    }
}
