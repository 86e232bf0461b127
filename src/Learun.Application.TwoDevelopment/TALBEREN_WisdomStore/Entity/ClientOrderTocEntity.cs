using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾客订单
    /// </summary>
    public partial class ClientOrderTocEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string ClientOrderTocId { get; set; }
    }
}
