using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqUserCollection
    /// </summary>
    public class ReqUserCollection
    {
        /// <summary>
        /// CustomerCollectionId
        /// </summary>
        public string CustomerCollectionId { get; set; }
        /// <summary>
        /// DeleteMark
        /// </summary>
        public int DeleteMark { get; set; }
        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// Pagination
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// ProductIds
        /// </summary>
        public List<string> ProductIds { get; set; }
    }
}
