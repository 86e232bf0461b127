using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户账号
    /// </summary>
    public partial class ClientCustomerMainEntity
    {
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustomerName { get; set; }
        /// <summary>
        /// 启用的商城V2价格体系ID
        /// </summary>
        public string ShopGoldPriceV2SetId { get; set; }
    }
}
