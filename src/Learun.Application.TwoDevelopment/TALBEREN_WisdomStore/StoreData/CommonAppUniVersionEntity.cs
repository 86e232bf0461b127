using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAppUniVersion
    /// </summary>
    [Table("TJ_WisdomStore_CommonAppUniVersion")]
    public class CommonAppUniVersionEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonAppUniVersionId { get; set; }
    }
}
