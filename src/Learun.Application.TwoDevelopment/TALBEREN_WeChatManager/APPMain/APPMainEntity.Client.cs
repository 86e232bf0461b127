using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 小程序主体（客户服务用到的字段）
    /// </summary>
    public partial class APPMainEntity
    {
        /// <summary>
        /// 小程序原始ID
        /// </summary>
        public string UserName { get; set; }
    }
}
