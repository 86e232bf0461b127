using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 卡券面额配置（门店客户服务用到的字段）
    /// </summary>
    public partial class CouponConfigEntity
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
        /// 删除标记
        /// </summary>
        public int? DeleteMark { get; set; }

        /// <summary>
        /// 创建用户主键
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime? ModifyDate { get; set; }
    }
}
