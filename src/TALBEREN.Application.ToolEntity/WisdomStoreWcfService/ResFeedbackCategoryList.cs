using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 反馈分类
    /// </summary>
    public partial class ResFeedbackCategoryList
    {
        /// <summary>
        /// 分类ID
        /// </summary>
        public string FeedbackCategoryId { get; set; }

        /// <summary>
        /// 上级ID
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 下级分类
        /// </summary>
        public List<ResFeedbackCategoryList> FeedbackCategoryModels { get; set; }
    }
}
