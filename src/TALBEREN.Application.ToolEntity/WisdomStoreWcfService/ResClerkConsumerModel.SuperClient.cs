using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户及其顾问（门店客户服务用到的字段）
    /// </summary>
    public partial class ResClerkConsumerModel
    {
        /// <summary>
        /// 顾问微信二维码
        /// </summary>
        public string WechatUrl { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
    }
}
