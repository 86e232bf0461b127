using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public partial class ResActivityCouponMainModel
    {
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

    /// <summary>
    /// 优惠券配置
    /// </summary>
    public partial class ResActivityCouponConfigModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string CouponName { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 优惠类型
        /// </summary>
        public int? DiscountType { get; set; }

        /// <summary>
        /// 最低金额
        /// </summary>
        public decimal? ConditionMinAmount { get; set; }

        /// <summary>
        /// 金额/折扣
        /// </summary>
        public decimal? Amount { get; set; }

        /// <summary>
        /// 成色（逗号分隔）
        /// </summary>
        public string PriceAddIds { get; set; }

        /// <summary>
        /// 品类（逗号分隔）
        /// </summary>
        public string ProductCategoryIds { get; set; }

        /// <summary>
        /// 消费者标签（JSON）
        /// </summary>
        public string ConsumerTags { get; set; }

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

    /// <summary>
    /// 活动优惠券
    /// </summary>
    public partial class ActiveCouponConfigModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string CouponName { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 优惠类型
        /// </summary>
        public int? DiscountType { get; set; }

        /// <summary>
        /// 最低金额
        /// </summary>
        public decimal? ConditionMinAmount { get; set; }

        /// <summary>
        /// 金额/折扣
        /// </summary>
        public decimal? Amount { get; set; }
    }

    /// <summary>
    /// 消费者优惠券
    /// </summary>
    public partial class ConsumerCouponConfigModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string CouponName { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 优惠类型
        /// </summary>
        public int? DiscountType { get; set; }

        /// <summary>
        /// 最低金额
        /// </summary>
        public decimal? ConditionMinAmount { get; set; }

        /// <summary>
        /// 金额/折扣
        /// </summary>
        public decimal? Amount { get; set; }
    }

    /// <summary>
    /// 活动奖项
    /// </summary>
    public partial class ResActivityAwardsModel
    {
        /// <summary>
        /// 奖项等级
        /// </summary>
        public int? PrizeLevel { get; set; }

        /// <summary>
        /// 奖品类型
        /// </summary>
        public int? PrizeType { get; set; }

        /// <summary>
        /// 奖品名称
        /// </summary>
        public string AwardTitle { get; set; }
    }

    /// <summary>
    /// 攻略项
    /// </summary>
    public partial class StrategyItemModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string ItemTitle { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string ItemContent { get; set; }
    }
}
