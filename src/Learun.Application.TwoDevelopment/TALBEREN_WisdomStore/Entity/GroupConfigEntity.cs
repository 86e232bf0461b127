using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 分组配置
    /// </summary>
    [Table("TJ_WisdomStore_GroupConfig")]
    public partial class GroupConfigEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string GroupConfigId { get; set; }

        /// <summary>
        /// ConfigType
        /// </summary>
        public int? ConfigType { get; set; }
        /// <summary>
        /// DataId
        /// </summary>
        public string DataId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
