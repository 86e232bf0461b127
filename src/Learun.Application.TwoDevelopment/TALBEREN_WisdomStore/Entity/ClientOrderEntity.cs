using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单
    /// </summary>
    [Table("TJ_WisdomStore_ClientOrder")]
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientOrderId { get; set; }
        /// <summary>
        /// ExpressNo
        /// </summary>
        public string ExpressNo { get; set; }
        /// <summary>
        /// AcceptMobile
        /// </summary>
        public string AcceptMobile { get; set; }
    }
}
