using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 专题查询
    /// </summary>
    public partial class ReqSpecialMainModel
    {
        /// <summary>
        /// 创意活动模板ID
        /// </summary>
        public string SpecialStaticMainId { get; set; }

        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleMainId { get; set; }

        /// <summary>
        /// 应用渠道编码
        /// </summary>
        public string ChannelCode { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 专题分类
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 数据分类
        /// </summary>
        public int? DataCategory { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
    }
}
