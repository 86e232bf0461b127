using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// GroupConfigEntity
    /// </summary>
    [Table("TJ_WisdomStore_GroupConfig")]
    public class GroupConfigEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string GroupConfigId { get; set; }
    }
}
