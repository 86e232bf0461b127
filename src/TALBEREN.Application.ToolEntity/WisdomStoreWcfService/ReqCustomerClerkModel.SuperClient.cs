using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问请求（门店客户服务用到的字段）
    /// </summary>
    public partial class ReqCustomerClerkModel
    {
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 置顶（1 置顶）
        /// </summary>
        public int? TopMark { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
    }
}
