using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductStockList
    /// </summary>
    public class ReqProductStockList
    {
        /// <summary>
        /// Barcodes
        /// </summary>
        public List<string> Barcodes { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
    }
}
