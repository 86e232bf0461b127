using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店样式参数
    /// </summary>
    public partial class APPSkinStyleItem
    {
        /// <summary>
        /// 参数ID
        /// </summary>
        public string ParamId { get; set; }

        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleId { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public string ParamKey { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 门店设置的值
        /// </summary>
        public string ParamValue { get; set; }

        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// 可选值
        /// </summary>
        public string ParamValues { get; set; }

        /// <summary>
        /// 当前值名称
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }
    }
}
