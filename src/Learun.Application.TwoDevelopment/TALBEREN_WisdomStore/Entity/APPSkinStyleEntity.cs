using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APPSkinStyleEntity
    /// </summary>
    public partial class APPSkinStyleEntity
    {
        /// <summary>
        /// DefaultMark
        /// </summary>
        public int? DefaultMark { get; set; }
    }
}
