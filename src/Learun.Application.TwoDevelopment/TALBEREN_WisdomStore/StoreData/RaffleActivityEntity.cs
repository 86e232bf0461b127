using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// RaffleActivity
    /// </summary>
    [Table("TJ_WisdomStore_RaffleActivity")]
    public class RaffleActivityEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string RaffleActivityId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// OnLineMark
        /// </summary>
        public int? OnLineMark { get; set; }
        /// <summary>
        /// RedemptionEndDate
        /// </summary>
        public DateTime? RedemptionEndDate { get; set; }
        /// <summary>
        /// StartDate
        /// </summary>
        public DateTime? StartDate { get; set; }
    }
}
