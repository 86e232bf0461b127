using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动优惠券配置（会员持有的券）
    /// </summary>
    public partial class ResActivityCouponConfigModel
    {
        /// <summary>
        /// 优惠券配置ID
        /// </summary>
        public string CouponConfigId { get; set; }
        /// <summary>
        /// 会员优惠券ID
        /// </summary>
        public string CouponId { get; set; }
        /// <summary>
        /// 使用标识：0 未使用，1 已使用
        /// </summary>
        public int? UseMark { get; set; }
        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        /// <summary>
        /// 可叠加
        /// </summary>
        public int? Stackable { get; set; }
        /// <summary>
        /// 券号
        /// </summary>
        public string CouponNo { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActiveName { get; set; }
    }
}
