using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomerClerkEntity
    /// </summary>
    [Table("STORE_CustomerClerk")]
    public class CustomerClerkEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerClerkId { get; set; }
    }
}
