using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 功能模块
    /// </summary>
    public class ModuleModelData
    {
        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 功能方式
        /// </summary>
        public int? FunctionalMode { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 功能
        /// </summary>
        public List<FunctionalModule> FunctionalModules { get; set; }
    }
}
