using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqConversionOrder
    {
        /// <summary>
        /// 门店订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 门店订单号
        /// </summary>
        public string OrderNo { get; set; }
    }
}
