using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户角色请求
    /// </summary>
    public partial class ReqCustomerRole
    {
        /// <summary>
        /// 频道/角色编码
        /// </summary>
        public string ChannelId { get; set; }
    }
}
