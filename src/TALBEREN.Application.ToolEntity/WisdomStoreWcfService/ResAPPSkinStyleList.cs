using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResAPPSkinStyleList
    /// </summary>
    public partial class ResAPPSkinStyleList
    {
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// StyleId
        /// </summary>
        public string StyleId { get; set; }
        /// <summary>
        /// DefaultMark
        /// </summary>
        public bool DefaultMark { get; set; }
    }
}
