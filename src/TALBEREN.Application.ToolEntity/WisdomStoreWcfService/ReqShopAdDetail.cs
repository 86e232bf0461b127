using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店广告详情查询
    /// </summary>
    public class ReqShopAdDetail
    {
        /// <summary>
        /// 文章ID
        /// </summary>
        public string ShopAdDetailId { get; set; }
    }
}
