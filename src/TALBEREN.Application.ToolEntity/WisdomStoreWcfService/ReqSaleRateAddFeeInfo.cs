using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户工费查询
    /// </summary>
    public class ReqSaleRateAddFeeInfo
    {
        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string SaleRateId { get; set; }

        /// <summary>
        /// 工费ID
        /// </summary>
        public string SaleRateAddFeeId { get; set; }

        /// <summary>
        /// 工费名称
        /// </summary>
        public string ProcessFeeName { get; set; }
    }
}
