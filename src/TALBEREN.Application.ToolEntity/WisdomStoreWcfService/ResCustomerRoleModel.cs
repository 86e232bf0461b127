using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户权限
    /// </summary>
    public partial class ResCustomerRoleModel
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 权限渠道键
        /// </summary>
        public string ChannelId { get; set; }
        /// <summary>
        /// 权限标识
        /// </summary>
        public int? RoleMark { get; set; }

        /// <summary>
        /// StatusMark
        /// </summary>
        public int? StatusMark { get; set; }
    }
}
