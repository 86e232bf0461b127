using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单关联的顾问与顾客查询
    /// </summary>
    public partial class ReqClerkConsumerModel
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public List<string> OrderIds { get; set; }
        /// <summary>
        /// 商城订单ID
        /// </summary>
        public List<string> ShopOrderIds { get; set; }
    }
}
