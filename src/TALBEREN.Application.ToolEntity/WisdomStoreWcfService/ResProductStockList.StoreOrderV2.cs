using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResProductStockList
    {
        /// <summary>
        /// StockId
        /// </summary>
        public string StockId { get; set; }
    }
}
