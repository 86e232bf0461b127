using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreFunctionalModule
    /// </summary>
    public partial class StoreFunctionalModule
    {
        /// <summary>
        /// AppProjectId
        /// </summary>
        public int? AppProjectId { get; set; }
        /// <summary>
        /// ChannelKey
        /// </summary>
        public string ChannelKey { get; set; }
        /// <summary>
        /// FunctionalCode
        /// </summary>
        public string FunctionalCode { get; set; }
        /// <summary>
        /// FunctionalMode
        /// </summary>
        public int? FunctionalMode { get; set; }
        /// <summary>
        /// FunctionalValue
        /// </summary>
        public string FunctionalValue { get; set; }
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
        public int? SortCode { get; set; }
    }
}
