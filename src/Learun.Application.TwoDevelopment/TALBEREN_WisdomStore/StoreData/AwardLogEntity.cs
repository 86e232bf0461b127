using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// AwardLog
    /// </summary>
    [Table("TJ_WisdomStore_AwardLog")]
    public class AwardLogEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string AwardLogId { get; set; }
        /// <summary>
        /// AwardsId
        /// </summary>
        public string AwardsId { get; set; }
    }
}
