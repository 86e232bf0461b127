using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// SpecialTypeEntity
    /// </summary>
    [Table("TJ_WisdomStore_SpecialType")]
    public class SpecialTypeEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string SpecialTypeId { get; set; }
    }
}
