using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinEntity
    /// </summary>
    [Table("STORE_CommonAPPSkin")]
    public class CommonAPPSkinEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonAPPSkinId { get; set; }
    }
}
