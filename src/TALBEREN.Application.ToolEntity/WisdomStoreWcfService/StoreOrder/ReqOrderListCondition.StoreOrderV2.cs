using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqOrderListCondition
    {
        /// <summary>
        /// CreateDateMark
        /// </summary>
        public int? CreateDateMark { get; set; }
        /// <summary>
        /// OrderLinkMark
        /// </summary>
        public int? OrderLinkMark { get; set; }
        /// <summary>
        /// CustomerClerkId
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// CustomerClerkIds
        /// </summary>
        public List<string> CustomerClerkIds { get; set; }
    }
}
