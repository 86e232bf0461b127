using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 加入购物车
    /// </summary>
    public partial class ReqAddStoreCart
    {
        /// <summary>
        /// 加购商品
        /// </summary>
        public List<StoreCartGoods> GoodsList { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// 客户类型
        /// </summary>
        public int? CustomerType { get; set; }
    }
}
