using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 小程序样式列表
    /// </summary>
    public class ResAPPSkinStyleOutput
    {
        /// <summary>
        /// 样式列表
        /// </summary>
        public List<ResAPPSkinStyleList> StyleList { get; set; }

        /// <summary>
        /// 品牌定制
        /// </summary>
        public bool IsBrand { get; set; }
    }
}
