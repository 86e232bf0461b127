using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 恢复默认样式
    /// </summary>
    public class ReqRecoveryDefault
    {
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleId { get; set; }
    }
}
