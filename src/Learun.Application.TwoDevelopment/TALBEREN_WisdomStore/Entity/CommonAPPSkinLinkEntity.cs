using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinLinkEntity
    /// </summary>
    public partial class CommonAPPSkinLinkEntity : WisdomStoreEntityBase
    {
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// DeleteMark
        /// </summary>
        public int? DeleteMark { get; set; }
    }
}
