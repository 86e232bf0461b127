using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 可用优惠券
    /// </summary>
    public partial class CouponDiscountModel
    {
        /// <summary>
        /// 可叠加
        /// </summary>
        public int? Stackable { get; set; }
        /// <summary>
        /// 优惠方式：1 减免，2 满减，3 折扣
        /// </summary>
        public int DiscountType { get; set; }
        /// <summary>
        /// 会员优惠券ID
        /// </summary>
        public string CouponId { get; set; }
        /// <summary>
        /// 优惠券配置ID
        /// </summary>
        public string CouponConfigId { get; set; }
        /// <summary>
        /// 券号
        /// </summary>
        public string CouponNo { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActiveName { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        /// <summary>
        /// 1 未领取
        /// </summary>
        public int IsCollect { get; set; }
        /// <summary>
        /// 抵扣金额
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 默认选中
        /// </summary>
        public int IsCheck { get; set; }
    }
}
