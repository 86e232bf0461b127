using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 反馈跟进记录
    /// </summary>
    [Table("TJ_WisdomStore_FeedbackFollowMsg")]
    public partial class FeedbackFollowMsgEntity
    {
        /// <summary>
        /// 跟进ID
        /// </summary>
        [Key]
        public string FollowMsgId { get; set; }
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
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.FollowMsgId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.FollowMsgId = keyValue;
        }
    }
}
