using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ResCommonPriceAddEntity
    /// </summary>
    [Table("TJ_WisdomStore_ResCommonPriceAdd")]
    public partial class ResCommonPriceAddEntity : CommonPriceAddEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ResCommonPriceAddId { get; set; }
    }
}
