using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// models_CustomerPublicDetails
    /// </summary>
    public class models_CustomerPublicDetails
    {
        /// <summary>
        /// OrderCountMode
        /// </summary>
        public int OrderCountMode { get; set; }
    }
}
