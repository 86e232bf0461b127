using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动奖项
    /// </summary>
    [Table("TJ_WisdomStore_ActivityAwards")]
    public partial class ActivityAwardsEntity
    {
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// PrizeCategory
        /// </summary>
        public int? PrizeCategory { get; set; }

        /// <summary>
        /// PrizeId
        /// </summary>
        [Key]
        public string PrizeId { get; set; }
    }
}
