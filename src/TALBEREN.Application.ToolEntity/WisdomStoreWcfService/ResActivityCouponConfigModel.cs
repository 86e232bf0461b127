using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResActivityCouponConfigModel
    /// </summary>
    public partial class ResActivityCouponConfigModel
    {
        /// <summary>
        /// ConsumerTagList
        /// </summary>
        public List<ConsumerTagModel> ConsumerTagList { get; set; }
        /// <summary>
        /// ConsumerTags
        /// </summary>
        public string ConsumerTags { get; set; }
        /// <summary>
        /// PriceAddIdList
        /// </summary>
        public List<string> PriceAddIdList { get; set; }
        /// <summary>
        /// ProductCategoryIdList
        /// </summary>
        public List<string> ProductCategoryIdList { get; set; }
        /// <summary>
        /// ConditionValues
        /// </summary>
        public List<string> ConditionValues { get; set; }
        /// <summary>
        /// DiscountType
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// ConditionMinAmount
        /// </summary>
        public double? ConditionMinAmount { get; set; }
        /// <summary>
        /// Amount
        /// </summary>
        public double? Amount { get; set; }
        /// <summary>
        /// CouponName
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// PriceAddIds
        /// </summary>
        public List<string> PriceAddIds { get; set; }
        /// <summary>
        /// ProductCategoryIds
        /// </summary>
        public List<string> ProductCategoryIds { get; set; }
    }
}
