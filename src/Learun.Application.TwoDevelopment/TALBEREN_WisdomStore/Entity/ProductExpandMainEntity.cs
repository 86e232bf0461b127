using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 款式扩展
    /// </summary>
    [Table("TJ_WisdomStore_ProductExpandMain")]
    public partial class ProductExpandMainEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ProductExpandMainId { get; set; }
    }
}
