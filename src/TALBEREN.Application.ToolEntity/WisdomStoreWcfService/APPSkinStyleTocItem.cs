using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 微商城APP换肤样式模块
    /// </summary>
    public class APPSkinStyleTocItem
    {
        /// <summary>
        /// 参数
        /// </summary>
        public string ParamKey { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
    }
}
