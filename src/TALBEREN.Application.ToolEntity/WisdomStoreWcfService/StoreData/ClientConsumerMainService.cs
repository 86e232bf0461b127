using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ClientConsumerMainService
    /// </summary>
    public class ClientConsumerMainService
    {
            /// <summary>
        /// GetCustomerIntId
        /// </summary>
        public string GetCustomerIntId { get; set; }
}
}
