using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCustomerClerkModel
    /// </summary>
    public partial class ResCustomerClerkModel
    {
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
    }
}
