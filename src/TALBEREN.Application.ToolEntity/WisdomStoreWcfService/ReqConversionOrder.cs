using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 转单
    /// </summary>
    public partial class ReqConversionOrder
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 管理员ID
        /// </summary>
        public string CustomerAdminMainId { get; set; }
        /// <summary>
        /// 商城订单ID
        /// </summary>
        public string ShopOrderId { get; set; }
        /// <summary>
        /// 商城订单ID集合
        /// </summary>
        public List<string> ShopOrderIds { get; set; }
    }
}
