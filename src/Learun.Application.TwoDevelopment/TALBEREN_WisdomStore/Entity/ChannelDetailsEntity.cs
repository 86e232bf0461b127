using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ChannelDetailsEntity
    /// </summary>
    [Table("TJ_WisdomStore_ChannelDetails")]
    public partial class ChannelDetailsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ChannelDetailsId { get; set; }
    }
}
