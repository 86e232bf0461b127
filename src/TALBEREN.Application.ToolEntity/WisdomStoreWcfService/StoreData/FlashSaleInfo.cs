using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// FlashSaleInfo
    /// </summary>
    public partial class FlashSaleInfo
    {
        /// <summary>
        /// OriginalPrice
        /// </summary>
        public double OriginalPrice { get; set; }
    }
}
