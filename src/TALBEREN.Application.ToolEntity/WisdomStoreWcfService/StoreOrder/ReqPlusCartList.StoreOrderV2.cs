using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqPlusCartList
    {
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// CustomerEmployeeId
        /// </summary>
        public string CustomerEmployeeId { get; set; }
        /// <summary>
        /// ParentCustomerEmployeeId
        /// </summary>
        public string ParentCustomerEmployeeId { get; set; }
    }
}
