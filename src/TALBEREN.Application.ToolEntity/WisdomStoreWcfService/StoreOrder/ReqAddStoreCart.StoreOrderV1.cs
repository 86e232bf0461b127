using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqAddStoreCart
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 上级员工ID
        /// </summary>
        public string ParentCustomerEmployeeId { get; set; }

        /// <summary>
        /// 员工ID
        /// </summary>
        public string CustomerEmployeeId { get; set; }

        /// <summary>
        /// 条码集合
        /// </summary>
        public List<string> Barcodes { get; set; }
    }
}
