using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCommonAPPSkinDetail
    /// </summary>
    public partial class ResCommonAPPSkinDetail
    {
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// ScenesId
        /// </summary>
        public string ScenesId { get; set; }
    }
}
