using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomerPlusEntity
    /// </summary>
    [Table("TJ_WisdomStore_CustomerPlus")]
    public partial class CustomerPlusEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerPlusId { get; set; }
    }
}
