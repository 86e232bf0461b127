using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// RaffleActivity
    /// </summary>
    [Table("STORE_RaffleActivity")]
    public class RaffleActivityEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string RaffleActivityId { get; set; }
    }
}
