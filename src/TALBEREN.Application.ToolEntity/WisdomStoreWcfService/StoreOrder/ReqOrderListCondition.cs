using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单列表筛选
    /// </summary>
    public partial class ReqOrderListCondition
    {
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 筛选条件
        /// </summary>
        public OrderSearchModel OrderSearch { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
