using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 小程序样式
    /// </summary>
    public partial class ResAPPSkinStyleList
    {
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleId { get; set; }

        /// <summary>
        /// 样式名称
        /// </summary>
        public string StyleName { get; set; }

        /// <summary>
        /// 样式编码
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 样式图
        /// </summary>
        public string StyleImage { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 当前使用
        /// </summary>
        public bool DefaultMark { get; set; }
    }
}
