using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ProductExpandMainEntity
    /// </summary>
    [Table("TJ_WisdomStore_ProductExpandMain")]
    public partial class ProductExpandMainEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ProductExpandMainId { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
    }
}
