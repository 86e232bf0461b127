using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店顾问
    /// </summary>
    public partial class ResCustomerClerkModel
    {
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string ClerkName { get; set; }

        /// <summary>
        /// 微信标识
        /// </summary>
        public string WechatId { get; set; }
    }
}
