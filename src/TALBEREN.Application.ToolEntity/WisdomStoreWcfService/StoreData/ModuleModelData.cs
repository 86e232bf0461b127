using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ModuleModelData
    /// </summary>
    public class ModuleModelData
    {
        /// <summary>
        /// FunctionalModules
        /// </summary>
        public List<FunctionalModule> FunctionalModules { get; set; }
        /// <summary>
        /// ModuleConfigId
        /// </summary>
        public string ModuleConfigId { get; set; }
        /// <summary>
        /// ModuleCode
        /// </summary>
        public string ModuleCode { get; set; }
        /// <summary>
        /// ModuleName
        /// </summary>
        public string ModuleName { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int SortCode { get; set; }
    }
}
