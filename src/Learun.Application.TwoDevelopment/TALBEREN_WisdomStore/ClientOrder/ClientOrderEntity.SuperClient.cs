using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单（门店客户服务用到的字段）
    /// </summary>
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string ShopOrderNo { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public int? OrderType { get; set; }

        /// <summary>
        /// 订单来源（线下时为客户说明）
        /// </summary>
        public string OrderFrom { get; set; }

        /// <summary>
        /// 删除标记
        /// </summary>
        public int? DeleteMark { get; set; }
    }
}
