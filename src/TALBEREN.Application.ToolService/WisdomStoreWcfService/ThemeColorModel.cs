using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 主题颜色
    /// </summary>
    public class ThemeColorModel
    {
        /// <summary>
        /// 主色
        /// </summary>
        public string MainColor { get; set; }

        /// <summary>
        /// 辅色
        /// </summary>
        public string AssistColor { get; set; }

        /// <summary>
        /// 字体色
        /// </summary>
        public string FontColor { get; set; }
    }
}
