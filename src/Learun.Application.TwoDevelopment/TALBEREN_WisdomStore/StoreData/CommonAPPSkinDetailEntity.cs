using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinDetailEntity
    /// </summary>
    [Table("STORE_CommonAPPSkinDetail")]
    public class CommonAPPSkinDetailEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonAPPSkinDetailId { get; set; }
    }
}
