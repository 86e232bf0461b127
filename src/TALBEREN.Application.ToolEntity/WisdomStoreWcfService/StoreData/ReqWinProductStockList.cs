using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqWinProductStockList
    /// </summary>
    public class ReqWinProductStockList : WcfBaseEntity
    {
        /// <summary>
        /// Barcodes
        /// </summary>
        public string[] Barcodes { get; set; }
        /// <summary>
        /// 产品主键
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
    }
}
