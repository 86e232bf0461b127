using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动频道查询
    /// </summary>
    public class ReqActiveChannelModel
    {
        /// <summary>
        /// 活动频道ID
        /// </summary>
        public string ActiveChannelId { get; set; }

        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelCode { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 频道详情ID
        /// </summary>
        public string ChannelDetailId { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
    }
}
