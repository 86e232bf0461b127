using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCommonAPPSkin
    /// </summary>
    public class ResCommonAPPSkin
    {
            /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
}
}
