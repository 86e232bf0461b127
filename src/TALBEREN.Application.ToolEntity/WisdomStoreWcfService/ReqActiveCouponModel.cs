using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 优惠券活动查询
    /// </summary>
    public partial class ReqActiveCouponModel
    {
        /// <summary>
        /// 会员微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityCenterId { get; set; }
        /// <summary>
        /// 活动方式
        /// </summary>
        public string ConditionValue { get; set; }
        /// <summary>
        /// 券配置ID
        /// </summary>
        public string[] CouponConfigIds { get; set; }
        /// <summary>
        /// 优惠券ID
        /// </summary>
        public List<string> CouponIds { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 发放方式 1=发送 2=领取
        /// </summary>
        public int? DistributionType { get; set; }
        /// <summary>
        /// 搜索
        /// </summary>
        public string SearchString { get; set; }
        /// <summary>
        /// 使用标志
        /// </summary>
        public int? UseMark { get; set; }
        /// <summary>
        /// 过期标志
        /// </summary>
        public int? ExpirationMark { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
