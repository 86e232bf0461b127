using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单
    /// </summary>
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string ClientOrderId { get; set; }
    }
}
