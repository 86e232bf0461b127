using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式明细
    /// </summary>
    [Table("TJ_WisdomStore_SpecialStyleDetails")]
    public partial class SpecialStyleDetailsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string SpecialStyleDetailsId { get; set; }
    }
}
