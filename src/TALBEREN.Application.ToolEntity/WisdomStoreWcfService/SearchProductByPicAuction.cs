using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 图搜结果项
    /// </summary>
    public partial class SearchProductByPicAuction
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 相似度
        /// </summary>
        public string Score { get; set; }
    }
}
