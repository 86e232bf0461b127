using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ChannelDetailsExpandEntity
    /// </summary>
    [Table("TJ_WisdomStore_ChannelDetailsExpand")]
    public partial class ChannelDetailsExpandEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ChannelDetailsExpandId { get; set; }
    }
}
