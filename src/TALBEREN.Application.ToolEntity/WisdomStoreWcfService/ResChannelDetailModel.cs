using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动频道详情
    /// </summary>
    public class ResChannelDetailModel
    {
        /// <summary>
        /// 频道详情ID
        /// </summary>
        public string ChannelDetailId { get; set; }

        /// <summary>
        /// 活动频道ID
        /// </summary>
        public string ActiveChannelId { get; set; }

        /// <summary>
        /// 频道分类
        /// </summary>
        public int? ActiveCategoryId { get; set; }

        /// <summary>
        /// 数据分类
        /// </summary>
        public int? DataCategory { get; set; }

        /// <summary>
        /// 数据ID
        /// </summary>
        public string DataId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }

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
        /// 是否过期（1 过期）
        /// </summary>
        public int IsExpired { get; set; }
    }
}
