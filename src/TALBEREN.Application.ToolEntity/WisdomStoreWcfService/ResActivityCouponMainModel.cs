using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 优惠券活动
    /// </summary>
    public partial class ResActivityCouponMainModel
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public string CouponMainId { get; set; }
        /// <summary>
        /// 活动方式集合
        /// </summary>
        public List<string> ConditionValues { get; set; }
        /// <summary>
        /// 成色ID集合
        /// </summary>
        public List<string> PriceAddIdList { get; set; }
        /// <summary>
        /// 品类ID集合
        /// </summary>
        public List<string> ProductCategoryIdList { get; set; }
        /// <summary>
        /// 会员标签条件
        /// </summary>
        public List<ConsumerTagModel> ConsumerTagList { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
    }
}
