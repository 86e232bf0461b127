using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ActiveChannels
    /// </summary>
    [Table("TJ_WisdomStore_ActiveChannels")]
    public class ActiveChannelsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ActiveChannelsId { get; set; }
    }
}
