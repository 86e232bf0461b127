using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqVisitModel
    /// </summary>
    public partial class ReqVisitModel
    {
        /// <summary>
        /// Pagination
        /// </summary>
        public Pagination Pagination { get; set; }
        /// <summary>
        /// CustomerClerkId
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// ConsumerMainId
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
