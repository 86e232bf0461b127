using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户账号
    /// </summary>
    [Table("TJ_WisdomStore_ClientCustomerMain")]
    public partial class ClientCustomerMainEntity
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        [Key]
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户编号
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustomerName { get; set; }
        /// <summary>
        /// 客户数字ID
        /// </summary>
        public int? CustomerIntId { get; set; }
        /// <summary>
        /// PLUS会员标识
        /// </summary>
        public int? PlusMark { get; set; }
        /// <summary>
        /// 启用的商城V2价格体系ID
        /// </summary>
        public string ShopGoldPriceV2SetId { get; set; }
        /// <summary>
        /// 商城V2价格体系启用标识
        /// </summary>
        public int? ShopGoldPriceV2SetMark { get; set; }
        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
