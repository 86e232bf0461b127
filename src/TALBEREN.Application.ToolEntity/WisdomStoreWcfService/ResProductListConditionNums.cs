using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductListConditionNums
    /// </summary>
    public partial class ResProductListConditionNums
    {
        /// <summary>
        /// GoodsNums
        /// </summary>
        public int? GoodsNums { get; set; }
    }
}
