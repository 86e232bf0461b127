using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 中奖记录
    /// </summary>
    [Table("TJ_WisdomStore_AwardLog")]
    public partial class AwardLogEntity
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
