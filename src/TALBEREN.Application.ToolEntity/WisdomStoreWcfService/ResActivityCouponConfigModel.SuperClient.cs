using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 优惠券面额（门店客户服务用到的字段）
    /// </summary>
    public partial class ResActivityCouponConfigModel
    {
        /// <summary>
        /// 规则ID
        /// </summary>
        public string CouponRoleId { get; set; }

        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityCenterId { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
