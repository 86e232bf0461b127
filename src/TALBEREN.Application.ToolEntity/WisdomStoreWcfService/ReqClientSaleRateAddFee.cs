using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 工费修改
    /// </summary>
    public class ReqClientSaleRateAddFee
    {
        /// <summary>
        /// 工费ID（为空时新增）
        /// </summary>
        public string SaleRateAddFeeId { get; set; }

        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string SaleRateId { get; set; }

        /// <summary>
        /// 工费名称
        /// </summary>
        public string ProcessFeeName { get; set; }

        /// <summary>
        /// 工费
        /// </summary>
        public decimal? ProcessFee { get; set; }
    }
}
