using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 功能模块入口
    /// </summary>
    public class ReqEntryModel
    {
        /// <summary>
        /// 频道
        /// </summary>
        public string ChannelKey { get; set; }

        /// <summary>
        /// 专用频道
        /// </summary>
        public string SpecialCode { get; set; }

        /// <summary>
        /// 功能编码
        /// </summary>
        public string FunctionalCode { get; set; }
    }
}
