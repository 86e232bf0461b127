using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 地址转文本请求
    /// </summary>
    public partial class ReqGetRevisedAddress
    {
        /// <summary>
        /// 地址文本
        /// </summary>
        public string Text { get; set; }
    }
}
