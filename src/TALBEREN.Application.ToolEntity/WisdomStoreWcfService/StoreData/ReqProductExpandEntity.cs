using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductExpandEntity
    /// </summary>
    public class ReqProductExpandEntity
    {
        /// <summary>
        /// Pagination
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public List<string> ProductId { get; set; }
    }
}
