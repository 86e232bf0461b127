using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductStockCondition
    /// </summary>
    public class ReqProductStockCondition
    {
            /// <summary>
        /// GoodsNo
        /// </summary>
        public List<string> GoodsNo { get; set; }
}
}
