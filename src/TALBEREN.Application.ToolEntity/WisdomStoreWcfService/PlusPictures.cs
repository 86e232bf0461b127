using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// PlusPictures
    /// </summary>
    public partial class PlusPictures
    {
        /// <summary>
        /// Picture
        /// </summary>
        public string Picture { get; set; }
        /// <summary>
        /// Thumbnail
        /// </summary>
        public string Thumbnail { get; set; }
    }
}
