using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 申请微信支付
    /// </summary>
    public partial class ReqWxPayPlaceOrder
    {
        /// <summary>
        /// 支付者OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// 订单
        /// </summary>
        public ReqPlusOrderEntry orderEntry { get; set; }
    }
}
