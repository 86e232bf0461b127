using TALBEREN.Application.ToolEntity.Common;
using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 附加费（金价）请求
    /// </summary>
    public partial class ReqPriceAddModel
    {
        /// <summary>
        /// 类别（3 零售金价，4 回收金价）
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// ClientAddPriceId
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// Pagination
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
