using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 编辑购物车
    /// </summary>
    public partial class ReqEditCart
    {
        /// <summary>
        /// 购物车商品
        /// </summary>
        public List<CartNew> CartList { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
    }
}
