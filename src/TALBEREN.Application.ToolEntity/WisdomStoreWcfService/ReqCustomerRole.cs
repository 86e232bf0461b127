using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户功能权限
    /// </summary>
    public partial class ReqCustomerRole
    {
        /// <summary>
        /// 功能标识
        /// </summary>
        public string ChannelId { get; set; }
    }
}
