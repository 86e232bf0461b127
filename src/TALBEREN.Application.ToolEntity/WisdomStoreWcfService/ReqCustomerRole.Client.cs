using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户角色权限（客户服务用到的字段）
    /// </summary>
    public partial class ReqCustomerRole
    {
        /// <summary>
        /// 详情ID
        /// </summary>
        public string CustomerRoleDetailId { get; set; }

        /// <summary>
        /// 角色ID
        /// </summary>
        public string CustomerRoleId { get; set; }

        /// <summary>
        /// 频道编号列表
        /// </summary>
        public List<string> ChannelIds { get; set; }

        /// <summary>
        /// 频道类别（1 消息推送）
        /// </summary>
        public int? ChannelCategory { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 系统标记
        /// </summary>
        public int? SystemMark { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int? StatusMark { get; set; }
    }
}
