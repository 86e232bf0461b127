using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 集团配置客户（附加费开放）
    /// </summary>
    [Table("TJ_WisdomStore_GroupConfigUser")]
    public partial class GroupConfigUserEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string GroupConfigUserId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 附加费ID
        /// </summary>
        public string PriceAddId { get; set; }
    }
}
