using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ModuleModelData
    /// </summary>
    public partial class ModuleModelData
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
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
    }
}
