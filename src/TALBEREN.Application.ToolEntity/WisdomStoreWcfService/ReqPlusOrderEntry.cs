using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单明细查询
    /// </summary>
    public partial class ReqPlusOrderEntry
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 订单ID集合
        /// </summary>
        public List<string> OrderIds { get; set; }
        /// <summary>
        /// 专属顾问微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
    }
}
