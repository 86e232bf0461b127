using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialMainModel
    /// </summary>
    public partial class ResSpecialMainModel
    {
        /// <summary>
        /// FunctionalModule
        /// </summary>
        public StoreFunctionalModule FunctionalModule { get; set; }
        /// <summary>
        /// LimitSecond
        /// </summary>
        public int LimitSecond { get; set; }
    }
}
