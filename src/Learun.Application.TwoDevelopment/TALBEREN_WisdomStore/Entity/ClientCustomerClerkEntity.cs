using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店店员
    /// </summary>
    public partial class ClientCustomerClerkEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string ClientCustomerClerkId { get; set; }
    }
}
