using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动优惠券配置（消费者）
    /// </summary>
    public partial class ConsumerCouponConfigModel
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 优惠类型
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
    }
}
