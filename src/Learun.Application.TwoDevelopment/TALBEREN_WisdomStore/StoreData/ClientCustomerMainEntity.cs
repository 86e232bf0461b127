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
        public int? CustomerIntId { get; set; }
        /// <summary>
        /// PlusMark
        /// </summary>
        public int? PlusMark { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// EnCode
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// ShopGoldPriceV2SetMark
        /// </summary>
        public int? ShopGoldPriceV2SetMark { get; set; }
    }
}
