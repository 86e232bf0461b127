using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 自定义样式
    /// </summary>
    public class StyleExtendModel
    {
        /// <summary>
        /// 数据分类
        /// </summary>
        public int DataCategory { get; set; }

        /// <summary>
        /// 背景图
        /// </summary>
        public string BackgroundImage { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public string BackgroundColor { get; set; }
    }
}
