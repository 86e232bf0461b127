using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店零售（plus）开通
    /// </summary>
    [Table("TJ_WisdomStore_ClientCustomerPlus")]
    public partial class ClientCustomerPlusEntity
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        [Key]
        public string EnCode { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 零售门店标识
        /// </summary>
        public int? RetailMark { get; set; }
    }
}
