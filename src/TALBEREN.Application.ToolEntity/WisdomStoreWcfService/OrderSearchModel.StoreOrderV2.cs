using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class OrderSearchModel
    {
        /// <summary>
        /// CreateDateStart
        /// </summary>
        public string CreateDateStart { get; set; }
        /// <summary>
        /// CreateDateEnd
        /// </summary>
        public string CreateDateEnd { get; set; }
        /// <summary>
        /// CustomerEmployeeId
        /// </summary>
        public string CustomerEmployeeId { get; set; }
    }
}
