using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductTopsModel
    /// </summary>
    public partial class ReqProductTopsModel
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// Pagination
        /// </summary>
        public Pagination Pagination { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// ChannelCode
        /// </summary>
        public string ChannelCode { get; set; }
        /// <summary>
        /// EnCode
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// EnCodes
        /// </summary>
        public string EnCodes { get; set; }
        /// <summary>
        /// ProductTopId
        /// </summary>
        public string ProductTopId { get; set; }
    }
}
