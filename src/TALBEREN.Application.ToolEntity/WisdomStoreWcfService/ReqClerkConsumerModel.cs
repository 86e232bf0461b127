using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户顾问查询
    /// </summary>
    public class ReqClerkConsumerModel
    {
        /// <summary>
        /// 客户OpenId
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string ConsumerMainId { get; set; }

        /// <summary>
        /// 客户ID（门店）
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 零售订单ID
        /// </summary>
        public string ShopOrderId { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 零售订单ID
        /// </summary>
        public List<string> ShopOrderIds { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public List<string> OrderIds { get; set; }
    }
}
