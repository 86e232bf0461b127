using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductStockList
    /// </summary>
    public partial class ReqProductStockList
    {
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// Barcodes
        /// </summary>
        public List<string> Barcodes { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
    }
}
