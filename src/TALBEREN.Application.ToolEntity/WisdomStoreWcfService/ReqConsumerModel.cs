using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqConsumerModel
    /// </summary>
    public partial class ReqConsumerModel
    {
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
