using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户（与 ClientCustomerMain 同表）
    /// </summary>
    [Table("TJ_WisdomStore_ClientCustomerMain")]
    public class ClientCustomerMainEntity
    {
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
        [Key]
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
