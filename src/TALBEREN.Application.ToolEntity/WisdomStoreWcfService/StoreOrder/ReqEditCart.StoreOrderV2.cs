using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqEditCart
    {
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
