using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动优惠券
    /// </summary>
    public partial class ResActivityCouponMainModel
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
    }
}
