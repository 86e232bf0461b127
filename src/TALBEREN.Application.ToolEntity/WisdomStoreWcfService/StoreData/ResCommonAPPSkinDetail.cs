using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCommonAPPSkinDetail
    /// </summary>
    public class ResCommonAPPSkinDetail
    {
            /// <summary>
        /// SortCode
        /// </summary>
        public int SortCode { get; set; }
}
}
