using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ResCommonPriceSonAddEntity
    /// </summary>
    [Table("TJ_WisdomStore_ResCommonPriceSonAdd")]
    public partial class ResCommonPriceSonAddEntity : CommonPriceSonAddEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ResCommonPriceSonAddId { get; set; }
    }
}
