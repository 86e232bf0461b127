using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 微商城APP换肤样式
    /// </summary>
    public class APPSkinStyleToCModel
    {
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleId { get; set; }

        /// <summary>
        /// 样式编码
        /// </summary>
        public string StyleCode { get; set; }

        /// <summary>
        /// 店招样式
        /// </summary>
        public int ShopTipsType { get; set; }

        /// <summary>
        /// 导航样式
        /// </summary>
        public int NavigationType { get; set; }

        /// <summary>
        /// 主题颜色
        /// </summary>
        public ThemeColorModel ThemeColor { get; set; }

        /// <summary>
        /// 模块
        /// </summary>
        public List<APPSkinStyleTocItem> Items { get; set; }
    }
}
