using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCustomerModel
    /// </summary>
    public partial class ResCustomerModel
    {
        /// <summary>
        /// CustomerEnCode
        /// </summary>
        public string CustomerEnCode { get; set; }
    }
}
