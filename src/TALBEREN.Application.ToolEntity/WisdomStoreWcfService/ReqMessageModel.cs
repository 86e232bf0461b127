using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqMessageModel
    /// </summary>
    public partial class ReqMessageModel
    {
        /// <summary>
        /// Pagination
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
