using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 兑奖记录
    /// </summary>
    [Table("TJ_StoreActivity_RedemptionLog")]
    public class RedemptionLogEntity
    {
        #region 实体成员
        /// <summary>
        /// 兑奖记录ID
        /// </summary>
        [Key]
        public string RedemptionLogId { get; set; }
        /// <summary>
        /// 兑奖码
        /// </summary>
        public string RedemptionNo { get; set; }
        /// <summary>
        /// 活动主题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 奖项名称
        /// </summary>
        public string AwardTitle { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityId { get; set; }
        /// <summary>
        /// 活动账户ID
        /// </summary>
        public string AccountId { get; set; }
        /// <summary>
        /// 奖项ID
        /// </summary>
        public string AwardId { get; set; }
        /// <summary>
        /// 奖品ID
        /// </summary>
        public string PrizeId { get; set; }
        /// <summary>
        /// 奖品类别
        /// </summary>
        public int? PrizeType { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// 兑换标志（1已兑换）
        /// </summary>
        public int? ProcessMark { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 兑奖结束时间
        /// </summary>
        public string RedemptionEndDate { get; set; }
        /// <summary>
        /// 核销顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        #endregion
    }
}
