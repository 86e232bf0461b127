using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 入口（频道/功能）请求
    /// </summary>
    public partial class ReqEntryModel
    {
        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelKey { get; set; }

        /// <summary>
        /// 专用编码（优先于频道编码）
        /// </summary>
        public string SpecialCode { get; set; }

        /// <summary>
        /// 入口编码
        /// </summary>
        public string EntryKey { get; set; }

        /// <summary>
        /// 功能编码
        /// </summary>
        public string FunctionalCode { get; set; }

        /// <summary>
        /// 类别
        /// </summary>
        public string CategoryId { get; set; }
    }
}
