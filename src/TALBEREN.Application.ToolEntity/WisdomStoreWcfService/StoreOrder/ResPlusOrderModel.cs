using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商城订单详情
    /// </summary>
    public partial class ResPlusOrderModel
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
    }
}
