using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqPlusOrderList
    {
        /// <summary>
        /// CustomerClerkIds
        /// </summary>
        public List<string> CustomerClerkIds { get; set; }
        /// <summary>
        /// OrderLinkMark
        /// </summary>
        public int? OrderLinkMark { get; set; }
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// CustomerClerkId
        /// </summary>
        public string CustomerClerkId { get; set; }
    }
}
