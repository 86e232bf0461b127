using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问查询、切换（门店客户服务用到的字段）
    /// </summary>
    public partial class ReqClerkConsumerLinkModel
    {
        /// <summary>
        /// 原顾问ID
        /// </summary>
        public string OriginalId { get; set; }
    }
}
