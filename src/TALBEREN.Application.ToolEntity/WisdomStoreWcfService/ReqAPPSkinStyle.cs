using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 样式查询
    /// </summary>
    public class ReqAPPSkinStyle
    {
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleId { get; set; }
    }
}
