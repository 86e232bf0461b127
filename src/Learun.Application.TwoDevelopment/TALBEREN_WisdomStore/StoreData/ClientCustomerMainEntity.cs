using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientCustomerMainEntity
    /// </summary>
    [Table("STORE_ClientCustomerMain")]
    public class ClientCustomerMainEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientCustomerMainId { get; set; }
            /// <summary>
        /// CustomerIntId
        /// </summary>
        public string CustomerIntId { get; set; }
        /// <summary>
        /// PlusMark
        /// </summary>
        public int? PlusMark { get; set; }
}
}
