using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP版本
    /// </summary>
    [Table("TJ_WisdomStore_CommonAppUniVersion")]
    public partial class CommonAppUniVersionEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonAppUniVersionId { get; set; }
    }
}
