using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CartShopEntity
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 金价
        /// </summary>
        public decimal? PLUSGoldPrice { get; set; }

        /// <summary>
        /// 附加工费
        /// </summary>
        public decimal? AddFee { get; set; }

        /// <summary>
        /// 库存信息（JSON）
        /// </summary>
        public string StockJson { get; set; }

        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserName { get; set; }
    }
}
