using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ActivityPrize
    /// </summary>
    [Table("TJ_WisdomStore_ActivityPrize")]
    public class ActivityPrizeEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ActivityPrizeId { get; set; }
    }
}
