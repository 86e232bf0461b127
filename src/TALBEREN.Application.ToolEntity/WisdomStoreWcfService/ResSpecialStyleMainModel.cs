using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialStyleMainModel
    /// </summary>
    public partial class ResSpecialStyleMainModel
    {
        /// <summary>
        /// StyleMainId
        /// </summary>
        public string StyleMainId { get; set; }
    }
}
