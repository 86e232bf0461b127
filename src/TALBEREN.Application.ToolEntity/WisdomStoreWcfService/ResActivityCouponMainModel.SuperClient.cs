using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 线下活动卡券（门店客户服务用到的字段）
    /// </summary>
    public partial class ResActivityCouponMainModel
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityCenterId { get; set; }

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
