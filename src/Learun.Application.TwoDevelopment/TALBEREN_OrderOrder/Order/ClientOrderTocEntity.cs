using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_OrderOrder
{
    /// <summary>
    /// 消费者订单
    /// </summary>
    [Table("TJ_WeChat_ClientOrderToc")]
    public partial class ClientOrderTocEntity
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        [Key]
        public string OrderId { get; set; }

        /// <summary>
        /// 有效
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 收货方式（1 快递）
        /// </summary>
        public int? AcceptType { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int? OrderState { get; set; }
    }
}
