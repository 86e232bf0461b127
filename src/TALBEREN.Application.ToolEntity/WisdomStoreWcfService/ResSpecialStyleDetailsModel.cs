using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialStyleDetailsModel
    /// </summary>
    public partial class ResSpecialStyleDetailsModel
    {
        /// <summary>
        /// StyleMainId
        /// </summary>
        public string StyleMainId { get; set; }
        /// <summary>
        /// DataCategory
        /// </summary>
        public int? DataCategory { get; set; }

        /// <summary>
        /// ForegroundImage
        /// </summary>
        public string ForegroundImage { get; set; }
    }
}
