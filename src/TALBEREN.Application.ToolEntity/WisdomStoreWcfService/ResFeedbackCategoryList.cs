using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 反馈类别
    /// </summary>
    public partial class ResFeedbackCategoryList
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        public string FeedbackCategoryId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 下级类别
        /// </summary>
        public List<ResFeedbackCategoryList> FeedbackCategoryModels { get; set; }
    }
}
