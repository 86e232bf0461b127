using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAppUniVersion
    /// </summary>
    public partial class CommonAppUniVersionEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonAppUniVersionId { get; set; }
    }
}
