using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqMqMsgModel
    /// </summary>
    public partial class ReqMqMsgModel
    {
        /// <summary>
        /// IsGroup
        /// </summary>
        public bool IsGroup { get; set; }
        /// <summary>
        /// SendId
        /// </summary>
        public string SendId { get; set; }
        /// <summary>
        /// ToId
        /// </summary>
        public string ToId { get; set; }
        /// <summary>
        /// MsgTitle
        /// </summary>
        public string MsgTitle { get; set; }
        /// <summary>
        /// MsgCategory
        /// </summary>
        public string MsgCategory { get; set; }
        /// <summary>
        /// MsgContent
        /// </summary>
        public string MsgContent { get; set; }
        /// <summary>
        /// ExtensionJson
        /// </summary>
        public string ExtensionJson { get; set; }
    }
}
