using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqCustomerRole
    /// </summary>
    public partial class ReqCustomerRole
    {
        /// <summary>
        /// ChannelId
        /// </summary>
        public string ChannelId { get; set; }
    }
}
