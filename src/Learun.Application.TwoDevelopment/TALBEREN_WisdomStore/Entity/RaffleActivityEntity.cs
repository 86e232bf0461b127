using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 抽奖活动
    /// </summary>
    [Table("TJ_WisdomStore_RaffleActivity")]
    public partial class RaffleActivityEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string RaffleActivityId { get; set; }
        /// <summary>
        /// StartDate
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// RedemptionEndDate
        /// </summary>
        public DateTime? RedemptionEndDate { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// OnLineMark
        /// </summary>
        public int? OnLineMark { get; set; }
    }
}
