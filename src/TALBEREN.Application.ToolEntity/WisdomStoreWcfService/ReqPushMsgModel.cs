using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqPushMsgModel
    /// </summary>
    public partial class ReqPushMsgModel
    {
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Msg
        /// </summary>
        public string Msg { get; set; }
        /// <summary>
        /// OrderId
        /// </summary>
        public string OrderId { get; set; }
    }
}
