using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqSearchProductByCodeModel
    /// </summary>
    public partial class ReqSearchProductByCodeModel
    {
        /// <summary>
        /// SearchCode
        /// </summary>
        public string SearchCode { get; set; }
    }
}
