using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP版本
    /// </summary>
    public partial class CommonAppUniVersionEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string CommonAppUniVersionId { get; set; }
    }
}
