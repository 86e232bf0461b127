using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户工费
    /// </summary>
    public class ResClientSaleRateAddFee
    {
        /// <summary>
        /// 工费ID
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

        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime? ModifyDate { get; set; }
    }
}
