using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductExpandEntity
    /// </summary>
    public partial class ReqProductExpandEntity
    {
        /// <summary>
        /// Pagination
        /// </summary>
        public Pagination Pagination { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public List<string> ProductId { get; set; }
    }
}
