using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqAccountPLUSInfo
    /// </summary>
    public partial class ReqAccountPLUSInfo
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// EnCode
        /// </summary>
        public string EnCode { get; set; }
    }
}
