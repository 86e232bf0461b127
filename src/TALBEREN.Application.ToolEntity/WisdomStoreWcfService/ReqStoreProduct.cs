using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqStoreProduct
    /// </summary>
    public partial class ReqStoreProduct
    {
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// ProductIntId
        /// </summary>
        public int? ProductIntId { get; set; }
        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
