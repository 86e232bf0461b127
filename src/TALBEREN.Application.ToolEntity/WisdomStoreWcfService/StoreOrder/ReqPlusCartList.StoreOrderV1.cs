using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqPlusCartList
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 上级员工ID
        /// </summary>
        public string ParentCustomerEmployeeId { get; set; }

        /// <summary>
        /// 员工ID
        /// </summary>
        public string CustomerEmployeeId { get; set; }
    }
}
