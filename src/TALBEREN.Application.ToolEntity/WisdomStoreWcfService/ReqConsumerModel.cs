using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 消费者请求
    /// </summary>
    public partial class ReqConsumerModel
    {
        /// <summary>
        /// 微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
    }
}
