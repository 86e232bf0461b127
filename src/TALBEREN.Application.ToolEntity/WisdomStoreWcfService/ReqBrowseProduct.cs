using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqBrowseProduct
    /// </summary>
    public partial class ReqBrowseProduct
    {
        /// <summary>
        /// Category
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// VisitorId
        /// </summary>
        public string VisitorId { get; set; }
        /// <summary>
        /// StartDate
        /// </summary>
        public string StartDate { get; set; }
        /// <summary>
        /// EndDate
        /// </summary>
        public string EndDate { get; set; }
        /// <summary>
        /// DateType
        /// </summary>
        public int? DateType { get; set; }
        /// <summary>
        /// Pagination
        /// </summary>
        public Pagination Pagination { get; set; }
        /// <summary>
        /// ShowType
        /// </summary>
        public int? ShowType { get; set; }
        /// <summary>
        /// WechatId
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
