using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ActivityAwards
    /// </summary>
    [Table("TJ_WisdomStore_ActivityAwards")]
    public class ActivityAwardsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ActivityAwardsId { get; set; }
        /// <summary>
        /// PrizeCategory
        /// </summary>
        public int? PrizeCategory { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// PrizeId
        /// </summary>
        public string PrizeId { get; set; }
    }
}
