
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 跟进反馈
    /// </summary>
    public partial class ReqFeedbackFollowModel
    {
        /// <summary>
        /// 反馈ID
        /// </summary>
        public string FeedbackId { get; set; }
        /// <summary>
        /// 跟进内容
        /// </summary>
        public string FollowContent { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string ImageJson { get; set; }
        /// <summary>
        /// 工作人员标志
        /// </summary>
        public int? StaffMark { get; set; }
        /// <summary>
        /// 星级
        /// </summary>
        public int? StarMode { get; set; }
        /// <summary>
        /// 回复状态
        /// </summary>
        public int? ReplyMark { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
    }
}
