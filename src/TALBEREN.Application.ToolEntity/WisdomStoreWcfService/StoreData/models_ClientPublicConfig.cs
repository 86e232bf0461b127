using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// models_ClientPublicConfig
    /// </summary>
    public class models_ClientPublicConfig
    {
        /// <summary>
        /// OrderCountMode
        /// </summary>
        public int OrderCountMode { get; set; }
    }
}
