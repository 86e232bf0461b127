using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问订单统计
    /// </summary>
    public partial class ResOrderStatisticalModel
    {
        /// <summary>
        /// 订单数
        /// </summary>
        public int OrderCount { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal? TotalPrice { get; set; }
        /// <summary>
        /// 已付款订单数
        /// </summary>
        public int PaidCount { get; set; }
        /// <summary>
        /// 已付款金额
        /// </summary>
        public decimal? PaidPrice { get; set; }
    }
}
