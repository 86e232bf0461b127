using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户反馈
    /// </summary>
    [Table("TJ_WisdomStore_Feedback")]
    public partial class FeedbackEntity
    {
        /// <summary>
        /// 反馈ID
        /// </summary>
        [Key]
        public string FeedbackId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 会员微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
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
        /// 联系电话
        /// </summary>
        public string ContactMobile { get; set; }
        /// <summary>
        /// 星级
        /// </summary>
        public int? StarMode { get; set; }
        /// <summary>
        /// 回复状态 1=已回复 3=已完成
        /// </summary>
        public int? ReplyMark { get; set; }
        /// <summary>
        /// 回复时间
        /// </summary>
        public DateTime? ReplyDate { get; set; }
        /// <summary>
        /// 工作人员完成标志
        /// </summary>
        public int? StaffCompleteMark { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.FeedbackId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.DeleteMark = this.DeleteMark ?? 0;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.FeedbackId = keyValue;
        }
    }
}
