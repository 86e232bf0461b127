using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqAddStoreCart
    {
        /// <summary>
        /// Barcodes
        /// </summary>
        public List<string> Barcodes { get; set; }
        /// <summary>
        /// ParentCustomerEmployeeId
        /// </summary>
        public string ParentCustomerEmployeeId { get; set; }
        /// <summary>
        /// CustomerEmployeeId
        /// </summary>
        public string CustomerEmployeeId { get; set; }
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName { get; set; }
    }
}
