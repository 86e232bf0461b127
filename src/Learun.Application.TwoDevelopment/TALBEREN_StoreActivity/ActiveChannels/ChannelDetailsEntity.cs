using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动频道明细
    /// </summary>
    [Table("TJ_StoreActivity_ChannelDetails")]
    public class ChannelDetailsEntity
    {
        #region 实体成员
        /// <summary>
        /// 频道明细ID
        /// </summary>
        [Key]
        public string ChannelDetailId { get; set; }
        /// <summary>
        /// 活动频道ID
        /// </summary>
        public string ActiveChannelId { get; set; }
        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelCode { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActiveDataId { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
