using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 更改主题颜色
    /// </summary>
    public class ReqUpdateThemeColor
    {
        /// <summary>
        /// 主题颜色编码
        /// </summary>
        public string ThemeColorCode { get; set; }
    }
}
