using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqEntryModel
    /// </summary>
    public partial class ReqEntryModel
    {
        /// <summary>
        /// ChannelKey
        /// </summary>
        public string ChannelKey { get; set; }
        /// <summary>
        /// FunctionalCode
        /// </summary>
        public string FunctionalCode { get; set; }
        /// <summary>
        /// SpecialCode
        /// </summary>
        public string SpecialCode { get; set; }
    }
}
