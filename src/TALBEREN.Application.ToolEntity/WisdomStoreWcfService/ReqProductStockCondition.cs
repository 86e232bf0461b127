using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductStockCondition
    /// </summary>
    public partial class ReqProductStockCondition
    {
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
    }
}
