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
        [Key]
        public string ClientOrderTocId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// AcceptType
        /// </summary>
        public int? AcceptType { get; set; }
    }
}
