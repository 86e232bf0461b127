using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动奖项
    /// </summary>
    public partial class ResActivityAwardsModel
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
        /// <summary>
        /// AwardsId
        /// </summary>
        public string AwardsId { get; set; }
        /// <summary>
        /// DrawNums
        /// </summary>
        public int? DrawNums { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// PrizeCategory
        /// </summary>
        public int? PrizeCategory { get; set; }
        /// <summary>
        /// PrizeId
        /// </summary>
        public string PrizeId { get; set; }
    }
}
