using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动奖品
    /// </summary>
    [Table("TJ_WisdomStore_ActivityPrize")]
    public partial class ActivityPrizeEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ActivityPrizeId { get; set; }
    }
}
