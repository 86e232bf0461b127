using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户反馈查询
    /// </summary>
    public partial class ReqCommFeedbackModel
    {
        /// <summary>
        /// 会员微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 反馈ID
        /// </summary>
        public string FeedbackId { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 回复状态
        /// </summary>
        public int? ReplyMark { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
