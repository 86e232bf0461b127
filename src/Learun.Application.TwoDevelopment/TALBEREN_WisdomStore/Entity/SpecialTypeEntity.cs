using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题类型
    /// </summary>
    [Table("TJ_WisdomStore_SpecialType")]
    public partial class SpecialTypeEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string SpecialTypeId { get; set; }
    }
}
