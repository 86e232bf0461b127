using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP皮肤
    /// </summary>
    public partial class CommonAPPSkinEntity : WisdomStoreEntityBase
    {
        /// <summary>
        /// SystemMark
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// UseMode
        /// </summary>
        public int? UseMode { get; set; }
    }
}
