using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqConsumerModel
    /// </summary>
    public class ReqConsumerModel
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
    }
}
