using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductAlbums
    /// </summary>
    public partial class ResProductAlbums
    {
        /// <summary>
        /// ProductIntId
        /// </summary>
        public int ProductIntId { get; set; }

        /// <summary>
        /// TagItemId
        /// </summary>
        public string TagItemId { get; set; }
    }
}
