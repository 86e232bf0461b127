using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ActiveCouponConfigModel
    /// </summary>
    public partial class ActiveCouponConfigModel
    {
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
    }
}
