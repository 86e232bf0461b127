using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户角色权限
    /// </summary>
    public class ResCustomerRole
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public string CustomerRoleId { get; set; }

        /// <summary>
        /// 详情ID
        /// </summary>
        public string CustomerRoleDetailId { get; set; }

        /// <summary>
        /// 频道编号
        /// </summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// 频道名称
        /// </summary>
        public string ChannelName { get; set; }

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

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }
    }
}
