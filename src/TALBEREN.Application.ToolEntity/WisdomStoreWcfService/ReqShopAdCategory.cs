using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店小程序类别查询
    /// </summary>
    public class ReqShopAdCategory
    {
        /// <summary>
        /// 渠道（默认1）
        /// </summary>
        public int ChannelId { get; set; }
    }
}
