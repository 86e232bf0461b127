using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动优惠券
    /// </summary>
    public class ResActivityCouponMainModel
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }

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

        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityCenterId { get; set; }

        /// <summary>
        /// 卡券ID
        /// </summary>
        public string CouponMainId { get; set; }

        /// <summary>
        /// 规则ID
        /// </summary>
        public string CouponRoleId { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActiveName { get; set; }

        /// <summary>
        /// 活动文案
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? ActivityStartDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? ActivityEndDate { get; set; }

        /// <summary>
        /// 期限类型（1 截止日期，2 领取后天数）
        /// </summary>
        public int? DateMark { get; set; }

        /// <summary>
        /// 截止日期
        /// </summary>
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int? ValidDay { get; set; }

        /// <summary>
        /// 限量
        /// </summary>
        public int? IsLimit { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        public int? PriorityLevel { get; set; }

        /// <summary>
        /// 可叠加
        /// </summary>
        public int? Stackable { get; set; }

        /// <summary>
        /// 优惠类型
        /// </summary>
        public int? DiscountType { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 面额配置
        /// </summary>
        public List<ResActivityCouponConfigModel> CouponConfigModelList { get; set; }
    }
}
