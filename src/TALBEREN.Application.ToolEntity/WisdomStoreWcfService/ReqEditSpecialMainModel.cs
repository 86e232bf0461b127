using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 编辑首页斜格子区域样式
    /// </summary>
    public class ReqEditSpecialMainModel
    {
        /// <summary>
        /// 专题ID（为空时新增）
        /// </summary>
        public string SpecialMainId { get; set; }

        /// <summary>
        /// 活动频道ID
        /// </summary>
        public string ActiveChannelId { get; set; }

        /// <summary>
        /// 应用渠道编码
        /// </summary>
        public string ChannelCode { get; set; }

        /// <summary>
        /// 专题分类
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 广告图
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// 自定义样式
        /// </summary>
        public List<StyleExtendModel> StyleExtendModels { get; set; }
    }
}
