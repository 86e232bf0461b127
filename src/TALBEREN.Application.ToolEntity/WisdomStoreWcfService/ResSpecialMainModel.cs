using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 专题
    /// </summary>
    public partial class ResSpecialMainModel
    {
        /// <summary>
        /// 专题ID
        /// </summary>
        public string SpecialMainId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 应用渠道编码
        /// </summary>
        public string ChannelCode { get; set; }

        /// <summary>
        /// 专题分类
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 活动类型
        /// </summary>
        public int? ActivityType { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleMainId { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 自定义样式
        /// </summary>
        public List<ResSpecialStyleDetailsModel> SpecialStyleDetailsModels { get; set; }

        /// <summary>
        /// 专题分类
        /// </summary>
        public List<ResSpecialTypeModel> SpecialTypeModelList { get; set; }
    }
}
