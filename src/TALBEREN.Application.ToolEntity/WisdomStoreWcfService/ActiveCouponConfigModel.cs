using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 店长优惠券配置
    /// </summary>
    public partial class ActiveCouponConfigModel
    {
        /// <summary>
        /// 券配置ID
        /// </summary>
        public string CouponConfigId { get; set; }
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
        /// 期限方式
        /// </summary>
        public int? DateMark { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? ValidFrom { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? ValidTo { get; set; }
        /// <summary>
        /// 有效天数
        /// </summary>
        public int? ValidDay { get; set; }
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
