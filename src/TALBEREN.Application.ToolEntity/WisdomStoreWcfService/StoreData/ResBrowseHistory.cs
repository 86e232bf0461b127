using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResBrowseHistory
    /// </summary>
    public class ResBrowseHistory
    {
            /// <summary>
        /// CreateDate
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
}
}
