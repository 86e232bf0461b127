using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 发放/领取优惠券
    /// </summary>
    public partial class ReqCouponConfigModel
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
        /// 会员ID集合
        /// </summary>
        public List<string> ConsumerMainIds { get; set; }
        /// <summary>
        /// 券配置ID
        /// </summary>
        public List<string> CouponConfigIds { get; set; }
        /// <summary>
        /// 活动方式
        /// </summary>
        public string ConditionValue { get; set; }
        /// <summary>
        /// 发放方式 1=发送 2=领取
        /// </summary>
        public int? DistributionType { get; set; }
    }
}
