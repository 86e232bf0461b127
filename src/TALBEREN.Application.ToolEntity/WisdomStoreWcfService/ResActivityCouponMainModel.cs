using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResActivityCouponMainModel
    /// </summary>
    public partial class ResActivityCouponMainModel
    {
        /// <summary>
        /// PriceAddIdList
        /// </summary>
        public List<string> PriceAddIdList { get; set; }
        /// <summary>
        /// ProductCategoryIdList
        /// </summary>
        public List<string> ProductCategoryIdList { get; set; }
        /// <summary>
        /// ConsumerTagList
        /// </summary>
        public List<ConsumerTagModel> ConsumerTagList { get; set; }
        /// <summary>
        /// ConditionValues
        /// </summary>
        public List<string> ConditionValues { get; set; }
    }
}
