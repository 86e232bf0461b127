using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户角色状态
    /// </summary>
    public partial class ResCustomerRoleModel
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public string CustomerRoleId { get; set; }

        /// <summary>
        /// 频道/角色编码
        /// </summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int? StatusMark { get; set; }
    }
}
