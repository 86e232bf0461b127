using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// APPSkinStyleItem
    /// </summary>
    public partial class APPSkinStyleItem
    {
        /// <summary>
        /// ParamKey
        /// </summary>
        public string ParamKey { get; set; }

        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// ParamId
        /// </summary>
        public string ParamId { get; set; }
        /// <summary>
        /// ParamValue
        /// </summary>
        public string ParamValue { get; set; }
        /// <summary>
        /// ParamValues
        /// </summary>
        public string ParamValues { get; set; }
        /// <summary>
        /// DefaultValue
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// Label
        /// </summary>
        public string Label { get; set; }
    }
}
