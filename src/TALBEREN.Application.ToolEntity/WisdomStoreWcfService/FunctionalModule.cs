using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 功能
    /// </summary>
    public class FunctionalModule
    {
        /// <summary>
        /// 功能ID
        /// </summary>
        public string FunctionalConfigId { get; set; }

        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// 频道
        /// </summary>
        public string ChannelKey { get; set; }

        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 功能编码
        /// </summary>
        public string FunctionalCode { get; set; }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FunctionalName { get; set; }

        /// <summary>
        /// 功能值（地址）
        /// </summary>
        public string FunctionalValue { get; set; }

        /// <summary>
        /// 功能方式（1 事件，2 链接）
        /// </summary>
        public int? FunctionalMode { get; set; }

        /// <summary>
        /// 应用项目
        /// </summary>
        public int? AppProjectId { get; set; }

        /// <summary>
        /// 理财师可见
        /// </summary>
        public int? PlusMark { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }
    }
}
