using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 支付记录
    /// </summary>
    public partial class ResOrderPayLogModel
    {
        /// <summary>
        /// 支付记录ID
        /// </summary>
        public string PayLogId { get; set; }
        /// <summary>
        /// 支付单号
        /// </summary>
        public string PayLogNo { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 应付金额
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal? PayAmount { get; set; }
        /// <summary>
        /// 支付标识
        /// </summary>
        public int? PayMark { get; set; }
        /// <summary>
        /// 交易状态
        /// </summary>
        public string TradeState { get; set; }
        /// <summary>
        /// 微信支付订单号
        /// </summary>
        public string TransactionId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// 支付时间
        /// </summary>
        public string PaymentDate { get; set; }
    }
}
