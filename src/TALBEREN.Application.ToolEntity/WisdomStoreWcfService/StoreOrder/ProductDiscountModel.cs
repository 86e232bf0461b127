using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 优惠商品
    /// </summary>
    public partial class ProductDiscountModel
    {
        /// <summary>
        /// 购物车ID
        /// </summary>
        public string CartId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 不可优惠的原因
        /// </summary>
        public Error Error { get; set; }
    }
}
