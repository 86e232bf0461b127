using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusOrderList
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// 件数
        /// </summary>
        public int? TotalQuantity { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        public double? TotalSellPrice { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal? TotalCouponPrice { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }

        /// <summary>
        /// 收货电话
        /// </summary>
        public string AcceptMobile { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }
    }
}
