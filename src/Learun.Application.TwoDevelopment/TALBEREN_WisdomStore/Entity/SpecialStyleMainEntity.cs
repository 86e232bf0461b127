using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式
    /// </summary>
    [Table("TJ_WisdomStore_SpecialStyleMain")]
    public partial class SpecialStyleMainEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string SpecialStyleMainId { get; set; }
    }
}
