using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 账户信息请求
    /// </summary>
    public partial class ReqAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string EnCode { get; set; }
    }
}
