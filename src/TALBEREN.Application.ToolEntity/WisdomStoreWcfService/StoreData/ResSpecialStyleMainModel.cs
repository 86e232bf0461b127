using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialStyleMainModel
    /// </summary>
    public class ResSpecialStyleMainModel
    {
        /// <summary>
        /// StyleMainId
        /// </summary>
        public string StyleMainId { get; set; }
    }
}
