using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户（与 ClientCustomerMain 同表）
    /// </summary>
    public partial class ClientCustomerMainEntity
    {
        /// <summary>
        /// CustomerIntId
        /// </summary>
        public int? CustomerIntId { get; set; }
    }
}
