using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResActivityCouponMainModel
    /// </summary>
    public class ResActivityCouponMainModel
    {
            /// <summary>
        /// ConditionValues
        /// </summary>
        public string ConditionValues { get; set; }
        /// <summary>
        /// ConsumerTagList
        /// </summary>
        public string ConsumerTagList { get; set; }
        /// <summary>
        /// PriceAddIdList
        /// </summary>
        public List<string> PriceAddIdList { get; set; }
        /// <summary>
        /// ProductCategoryIdList
        /// </summary>
        public string ProductCategoryIdList { get; set; }
}
}
