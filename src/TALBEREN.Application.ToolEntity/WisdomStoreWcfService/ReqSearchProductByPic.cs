using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqSearchProductByPic
    /// </summary>
    public partial class ReqSearchProductByPic
    {
        /// <summary>
        /// Pagination
        /// </summary>
        public Pagination Pagination { get; set; }
        /// <summary>
        /// Num
        /// </summary>
        public int? Num { get; set; }
        /// <summary>
        /// Region
        /// </summary>
        public string Region { get; set; }
        /// <summary>
        /// ImageUrl
        /// </summary>
        public string ImageUrl { get; set; }
    }
}
