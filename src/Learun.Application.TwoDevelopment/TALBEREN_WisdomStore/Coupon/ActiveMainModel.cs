using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 线下活动卡券（活动、卡券、规则、面额配置）
    /// </summary>
    public class ActiveMainModel
    {
        /// <summary>
        /// 卡券
        /// </summary>
        public CouponMainEntity CouponMainEntity { get; set; }

        /// <summary>
        /// 活动
        /// </summary>
        public ActivityCenterEntity ActivityCenterEntity { get; set; }

        /// <summary>
        /// 规则
        /// </summary>
        public CouponRoleEntity CouponRoleEntity { get; set; }

        /// <summary>
        /// 面额配置
        /// </summary>
        public List<CouponConfigEntity> CouponConfigs { get; set; }
    }
}
