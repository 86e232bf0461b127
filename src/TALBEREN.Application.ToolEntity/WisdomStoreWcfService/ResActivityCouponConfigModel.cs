using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动券配置
    /// </summary>
    public partial class ResActivityCouponConfigModel
    {
        /// <summary>
        /// 券配置ID
        /// </summary>
        public string CouponConfigId { get; set; }
        /// <summary>
        /// 优惠券ID
        /// </summary>
        public string CouponId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string CouponMainId { get; set; }
        /// <summary>
        /// 活动方式
        /// </summary>
        public string ConditionValue { get; set; }
        /// <summary>
        /// 活动方式集合
        /// </summary>
        public List<string> ConditionValues { get; set; }
        /// <summary>
        /// 优惠方式
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// 金额/折扣
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 使用门槛
        /// </summary>
        public decimal? ConditionMinAmount { get; set; }
        /// <summary>
        /// 期限方式
        /// </summary>
        public int? DateMark { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? ValidFrom { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? ValidTo { get; set; }
        /// <summary>
        /// 有效天数
        /// </summary>
        public int? ValidDay { get; set; }
        /// <summary>
        /// 可叠加
        /// </summary>
        public int? Stackable { get; set; }
        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        /// <summary>
        /// 使用标志
        /// </summary>
        public int? UseMark { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string PriceAddIds { get; set; }
        /// <summary>
        /// 成色ID集合
        /// </summary>
        public List<string> PriceAddIdList { get; set; }
        /// <summary>
        /// 品类ID
        /// </summary>
        public string ProductCategoryIds { get; set; }
        /// <summary>
        /// 品类ID集合
        /// </summary>
        public List<string> ProductCategoryIdList { get; set; }
        /// <summary>
        /// 会员标签条件（JSON）
        /// </summary>
        public string ConsumerTags { get; set; }
        /// <summary>
        /// 会员标签条件
        /// </summary>
        public List<ConsumerTagModel> ConsumerTagList { get; set; }
        /// <summary>
        /// 券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
    }
}
