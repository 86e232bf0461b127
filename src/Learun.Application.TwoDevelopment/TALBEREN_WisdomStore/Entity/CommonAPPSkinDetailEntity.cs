using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinDetailEntity
    /// </summary>
    public partial class CommonAPPSkinDetailEntity
    {
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// SkinValue
        /// </summary>
        public string SkinValue { get; set; }
    }
}
