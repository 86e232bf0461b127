using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomSpecialProductEntity
    /// </summary>
    [Table("TJ_WisdomStore_CustomSpecialProduct")]
    public partial class CustomSpecialProductEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomSpecialProductId { get; set; }
        /// <summary>
        /// DataId
        /// </summary>
        public string DataId { get; set; }
    }
}
