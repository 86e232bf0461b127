using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 抽奖记录
    /// </summary>
    [Table("TJ_StoreActivity_AwardLog")]
    public partial class AwardLogEntity
    {
        #region 实体成员
        /// <summary>
        /// 记录ID
        /// </summary>
        [Key]
        public string AwardLogId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityId { get; set; }
        /// <summary>
        /// 奖项ID
        /// </summary>
        public string AwardId { get; set; }
        /// <summary>
        /// 活动账户ID
        /// </summary>
        public string AccountId { get; set; }
        /// <summary>
        /// 备注（抽奖随机值）
        /// </summary>
        public string Remarks { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
