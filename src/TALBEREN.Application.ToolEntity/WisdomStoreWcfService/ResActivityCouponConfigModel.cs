using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动优惠券配置
    /// </summary>
    public partial class ResActivityCouponConfigModel
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 优惠类型（2满减 3折扣）
        /// </summary>
        public int? DiscountType { get; set; }

        /// <summary>
        /// ConditionMinAmount
        /// </summary>
        public decimal? ConditionMinAmount { get; set; }

        /// <summary>
        /// Amount
        /// </summary>
        public decimal? Amount { get; set; }

        /// <summary>
        /// PriceAddIds
        /// </summary>
        public string PriceAddIds { get; set; }

        /// <summary>
        /// ProductCategoryIds
        /// </summary>
        public string ProductCategoryIds { get; set; }

        /// <summary>
        /// 消费者标签（Json）
        /// </summary>
        public string ConsumerTags { get; set; }

        /// <summary>
        /// 条件值（逗号分隔）
        /// </summary>
        public string ConditionValue { get; set; }

        /// <summary>
        /// 成色
        /// </summary>
        public List<string> PriceAddIdList { get; set; }

        /// <summary>
        /// 品类
        /// </summary>
        public List<string> ProductCategoryIdList { get; set; }

        /// <summary>
        /// 消费者标签
        /// </summary>
        public List<ConsumerTagModel> ConsumerTagList { get; set; }

        /// <summary>
        /// 条件值
        /// </summary>
        public List<string> ConditionValues { get; set; }
    }
}
