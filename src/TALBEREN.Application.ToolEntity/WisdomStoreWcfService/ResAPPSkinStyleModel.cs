using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 样式配置
    /// </summary>
    public partial class ResAPPSkinStyleModel
    {
        /// <summary>
        /// 配置项
        /// </summary>
        public List<APPSkinStyleItem> APPSkinStyleItem { get; set; }
    }
}
