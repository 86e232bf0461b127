using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// FunctionalModule
    /// </summary>
    public partial class FunctionalModule
    {
        /// <summary>
        /// ChannelKey
        /// </summary>
        public string ChannelKey { get; set; }
        /// <summary>
        /// ModuleConfigId
        /// </summary>
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// FunctionalCode
        /// </summary>
        public string FunctionalCode { get; set; }
        /// <summary>
        /// PlusMark
        /// </summary>
        public int? PlusMark { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// FunctionalMode
        /// </summary>
        public int? FunctionalMode { get; set; }
        /// <summary>
        /// ModuleCode
        /// </summary>
        public string ModuleCode { get; set; }
        /// <summary>
        /// FunctionalValue
        /// </summary>
        public string FunctionalValue { get; set; }
        /// <summary>
        /// AppProjectId
        /// </summary>
        public int? AppProjectId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
    }
}
