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
        /// WechatId
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// CustomerClerkId
        /// </summary>
        public string CustomerClerkId { get; set; }
    }
}
