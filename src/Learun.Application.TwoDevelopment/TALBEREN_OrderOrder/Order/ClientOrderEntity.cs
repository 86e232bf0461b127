using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_OrderOrder
{
    /// <summary>
    /// 门店订单
    /// </summary>
    [Table("TJ_WeChat_ClientOrder")]
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        [Key]
        public string ClientOrderId { get; set; }

        /// <summary>
        /// 消费者订单ID
        /// </summary>
        public string ReqOrderToc { get; set; }

        /// <summary>
        /// 快递单号
        /// </summary>
        public string ExpressNo { get; set; }

        /// <summary>
        /// 收货电话
        /// </summary>
        public string AcceptMobile { get; set; }
    }
}
