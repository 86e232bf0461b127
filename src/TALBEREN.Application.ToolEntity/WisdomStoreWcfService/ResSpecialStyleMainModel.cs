using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 专题样式
    /// </summary>
    public partial class ResSpecialStyleMainModel
    {
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleMainId { get; set; }

        /// <summary>
        /// 样式名称
        /// </summary>
        public string StyleName { get; set; }

        /// <summary>
        /// 主样式编码
        /// </summary>
        public string MainStyleCode { get; set; }

        /// <summary>
        /// 详情样式编码
        /// </summary>
        public string DetailsStyleCode { get; set; }

        /// <summary>
        /// 内部样式编码
        /// </summary>
        public string InternalStyleCode { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// 前景色
        /// </summary>
        public string ForegroundColor { get; set; }

        /// <summary>
        /// 默认搜索键
        /// </summary>
        public string SearchKey { get; set; }

        /// <summary>
        /// 默认数据ID
        /// </summary>
        public string DataId { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 默认搜索条件
        /// </summary>
        public string SearchParam { get; set; }

        /// <summary>
        /// 默认主石标记
        /// </summary>
        public int? MainStoneMark { get; set; }
    }
}
