using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单请求
    /// </summary>
    public partial class ReqPlusOrderEntry
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
    }
}
