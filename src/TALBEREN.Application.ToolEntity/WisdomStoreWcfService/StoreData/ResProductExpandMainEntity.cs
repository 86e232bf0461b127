using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductExpandMainEntity
    /// </summary>
    public class ResProductExpandMainEntity
    {
            /// <summary>
        /// ProductExpandMainId
        /// </summary>
        public string ProductExpandMainId { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
}
}
