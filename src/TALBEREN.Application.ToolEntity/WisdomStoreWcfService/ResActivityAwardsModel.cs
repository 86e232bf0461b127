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

        public string AwardId { get; set; }
        public string ActivityId { get; set; }
        /// <summary>
        /// 中奖概率（%）
        /// </summary>
        public decimal Probability { get; set; }
        /// <summary>
        /// 概率说明
        /// </summary>
        public string ProbabilityDescription { get; set; }
        /// <summary>
        /// 奖品数量
        /// </summary>
        public int? PrizesNumber { get; set; }
        /// <summary>
        /// 已抽出数量
        /// </summary>
        public int AwardCount { get; set; }
        /// <summary>
        /// 领奖方式
        /// </summary>
        public int? AcceptType { get; set; }
        /// <summary>
        /// 奖项类型（1普通 2大屏）
        /// </summary>
        public int? ActivityAwardsType { get; set; }
        public string CoverPicture { get; set; }
        /// <summary>
        /// 抽奖返回值
        /// </summary>
        public string ReturnValueB { get; set; }
        public DateTime? CreateDate { get; set; }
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
