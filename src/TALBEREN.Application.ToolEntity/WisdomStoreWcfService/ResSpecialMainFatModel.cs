using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 专题（含样式、栏目）
    /// </summary>
    public class ResSpecialMainFatModel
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
        /// 分享图
        /// </summary>
        public string ShareLogo { get; set; }

        /// <summary>
        /// 分享标题
        /// </summary>
        public string ShareTitle { get; set; }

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
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 样式
        /// </summary>
        public ResSpecialStyleMainModel SpecialStyleMainModel { get; set; }

        /// <summary>
        /// 样式详情
        /// </summary>
        public ResSpecialStyleDetailsModel SpecialStyleDetailsModel { get; set; }

        /// <summary>
        /// 样式详情列表
        /// </summary>
        public List<ResSpecialStyleDetailsModel> SpecialStyleDetailsModels { get; set; }

        /// <summary>
        /// 栏目
        /// </summary>
        public List<ResSpecialTypeModel> SpecialTypeModelList { get; set; }

        /// <summary>
        /// 功能模块
        /// </summary>
        public StoreFunctionalModule FunctionalModule { get; set; }
    }
}
