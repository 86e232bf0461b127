using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqProductTopsModel
    /// </summary>
    public class ReqProductTopsModel
    {
        /// <summary>
        /// CategoryId
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// ChannelCode
        /// </summary>
        public string ChannelCode { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// EnCode
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// EnCodes
        /// </summary>
        public List<string> EnCodes { get; set; }
        /// <summary>
        /// Pagination
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
        /// <summary>
        /// ProductTopId
        /// </summary>
        public string ProductTopId { get; set; }
    }
}
