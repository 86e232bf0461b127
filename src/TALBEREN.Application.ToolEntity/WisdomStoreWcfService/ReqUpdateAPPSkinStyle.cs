using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 更改使用样式
    /// </summary>
    public class ReqUpdateAPPSkinStyle
    {
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleId { get; set; }
    }
}
