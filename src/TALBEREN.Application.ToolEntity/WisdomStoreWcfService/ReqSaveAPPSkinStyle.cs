using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 保存样式
    /// </summary>
    public partial class ReqSaveAPPSkinStyle
    {
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleId { get; set; }

        /// <summary>
        /// 参数设置（参数-值）
        /// </summary>
        public Dictionary<string, string> ParamSettings { get; set; }
    }
}
