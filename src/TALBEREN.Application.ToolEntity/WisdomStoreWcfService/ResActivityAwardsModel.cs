using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动奖项
    /// </summary>
    public class ResActivityAwardsModel
    {
        /// <summary>
        /// 奖项名称
        /// </summary>
        public string AwardTitle { get; set; }

        /// <summary>
        /// 奖项等级
        /// </summary>
        public int? PrizeLevel { get; set; }

        /// <summary>
        /// 奖品类型（11实物 21积分 22优惠券）
        /// </summary>
        public int? PrizeType { get; set; }
    }
}
