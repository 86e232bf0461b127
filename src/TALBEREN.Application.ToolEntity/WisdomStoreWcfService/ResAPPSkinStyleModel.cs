using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResAPPSkinStyleModel
    /// </summary>
    public partial class ResAPPSkinStyleModel
    {
        /// <summary>
        /// APPSkinStyleItem
        /// </summary>
        public List<APPSkinStyleItem> APPSkinStyleItem { get; set; }
    }
}
