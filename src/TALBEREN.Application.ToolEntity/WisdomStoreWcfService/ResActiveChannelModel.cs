using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动频道
    /// </summary>
    public class ResActiveChannelModel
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
        /// 频道名称
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
