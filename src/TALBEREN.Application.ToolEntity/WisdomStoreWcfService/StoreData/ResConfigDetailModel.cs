using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResConfigDetailModel
    /// </summary>
    public class ResConfigDetailModel
    {
        /// <summary>
        /// ParameterName
        /// </summary>
        public string ParameterName { get; set; }
        /// <summary>
        /// ParameterValue
        /// </summary>
        public string ParameterValue { get; set; }
    }
}
