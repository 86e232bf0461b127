using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 线下活动卡券查询
    /// </summary>
    public class ReqActiveCouponModel
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityCenterId { get; set; }

        /// <summary>
        /// 搜索
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// 客户OpenId
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string ConsumerMainId { get; set; }

        /// <summary>
        /// 优惠券配置ID
        /// </summary>
        public List<string> CouponConfigIds { get; set; }

        /// <summary>
        /// 发放方式
        /// </summary>
        public int? DistributionType { get; set; }

        /// <summary>
        /// 发放条件
        /// </summary>
        public string ConditionValue { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
    }
}
