using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户收款方式查询
    /// </summary>
    public partial class ReqCustomerWinPayCategory
    {
        /// <summary>
        /// 收款方式ID
        /// </summary>
        public string CustomerShopPayCategoryId { get; set; }
    }
}
