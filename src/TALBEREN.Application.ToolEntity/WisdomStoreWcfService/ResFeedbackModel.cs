using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 反馈信息
    /// </summary>
    public partial class ResFeedbackModel
    {
        /// <summary>
        /// 反馈ID
        /// </summary>
        public string FeedbackId { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 反馈分类ID
        /// </summary>
        public string FeedbackCategoryId { get; set; }
        /// <summary>
        /// 反馈内容
        /// </summary>
        public string FeedbackContent { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string ImageJson { get; set; }
        /// <summary>
        /// 星级
        /// </summary>
        public int? StarMode { get; set; }
        /// <summary>
        /// 回复状态
        /// </summary>
        public int? ReplyMark { get; set; }
        /// <summary>
        /// 回复时间
        /// </summary>
        public DateTime? ReplyDate { get; set; }
        /// <summary>
        /// 最新回复
        /// </summary>
        public string ReplyContent { get; set; }
        /// <summary>
        /// 最新回复图片
        /// </summary>
        public string ReplayImageJson { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
