using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResConfigDetailModel
    /// </summary>
    public partial class ResConfigDetailModel
    {
        /// <summary>
        /// ParameterValue
        /// </summary>
        public double? ParameterValue { get; set; }
        /// <summary>
        /// ParameterName
        /// </summary>
        public string ParameterName { get; set; }
    }
}
