using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResFeedbackCategoryList
    /// </summary>
    public partial class ResFeedbackCategoryList
    {
        /// <summary>
        /// FeedbackCategoryModels
        /// </summary>
        public List<ResFeedbackCategoryList> FeedbackCategoryModels { get; set; }
    }
}
