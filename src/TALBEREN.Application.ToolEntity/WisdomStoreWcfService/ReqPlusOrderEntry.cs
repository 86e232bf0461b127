using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqPlusOrderEntry
    /// </summary>
    public partial class ReqPlusOrderEntry
    {
        /// <summary>
        /// OrderId
        /// </summary>
        public string OrderId { get; set; }
    }
}
