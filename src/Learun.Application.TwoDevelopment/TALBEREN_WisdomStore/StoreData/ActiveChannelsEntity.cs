using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ActiveChannels
    /// </summary>
    public partial class ActiveChannelsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ActiveChannelsId { get; set; }
    }
}
