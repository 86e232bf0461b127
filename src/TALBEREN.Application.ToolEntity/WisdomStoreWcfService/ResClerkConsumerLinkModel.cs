using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问-会员关联信息
    /// </summary>
    public partial class ResClerkConsumerLinkModel
    {
        /// <summary>
        /// 关联ID
        /// </summary>
        public string CustomerClerkConsumerLinkId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerId { get; set; }
        /// <summary>
        /// 原顾问ID
        /// </summary>
        public string OriginalId { get; set; }
        /// <summary>
        /// 会员微信唯一标识
        /// </summary>
        public string ConsumerCode { get; set; }
        /// <summary>
        /// 推荐层级
        /// </summary>
        public int? LevelNums { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
