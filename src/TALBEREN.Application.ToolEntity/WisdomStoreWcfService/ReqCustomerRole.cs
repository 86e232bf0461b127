using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户角色查询
    /// </summary>
    public partial class ReqCustomerRole
    {
        /// <summary>
        /// 角色渠道
        /// </summary>
        public string ChannelId { get; set; }
    }
}
