// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 编辑订单：支付、完成、发货、取消、删除
    /// </summary>
    public partial class ReqWinEditOrder : WinRequest
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 支付标识：1 已支付
        /// </summary>
        public int? PayMark { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public string PaymentMode { get; set; }
        /// <summary>
        /// 支付单号
        /// </summary>
        public string PaymentNo { get; set; }
        /// <summary>
        /// 完成标识：1 完成
        /// </summary>
        public int? CompleteMark { get; set; }
        /// <summary>
        /// 发货标识：1 发货
        /// </summary>
        public int? ExpressMark { get; set; }
        /// <summary>
        /// 取消标识：1 取消
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 删除标识：1 删除（已取消的订单）
        /// </summary>
        public int? DeleteMark { get; set; }
    }
}
