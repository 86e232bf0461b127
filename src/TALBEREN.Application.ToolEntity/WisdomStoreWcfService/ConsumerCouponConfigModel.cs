using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 会员优惠券
    /// </summary>
    public partial class ConsumerCouponConfigModel
    {
        /// <summary>
        /// 券配置ID
        /// </summary>
        public string CouponConfigId { get; set; }
        /// <summary>
        /// 优惠券ID
        /// </summary>
        public string CouponId { get; set; }
        /// <summary>
        /// 优惠方式
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// 金额/折扣
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 使用门槛
        /// </summary>
        public decimal? ConditionMinAmount { get; set; }
        /// <summary>
        /// 可叠加
        /// </summary>
        public int? Stackable { get; set; }
        /// <summary>
        /// 使用标志
        /// </summary>
        public int? UseMark { get; set; }
        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        /// <summary>
        /// 券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
    }
}
