using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 主题颜色列表
    /// </summary>
    public class ThemeColorOutput
    {
        /// <summary>
        /// 品牌定制
        /// </summary>
        public bool IsBrand { get; set; }

        /// <summary>
        /// 当前主题颜色编码
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// 主题颜色列表
        /// </summary>
        public List<ParamValueModel<ThemeColorModel>> ThemeColorList { get; set; }
    }
}
