// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 订单列表（一单）
    /// </summary>
    public partial class ResWinGetPlusOrderList
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// 订单状态：1 待付款，2 已付款，3 已发货，4 已完成，-1 已取消
        /// </summary>
        public int? OrderState { get; set; }

        /// <summary>
        /// 发货状态
        /// </summary>
        public int? ExpressState { get; set; }

        /// <summary>
        /// 支付标识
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
        /// 支付时间
        /// </summary>
        public DateTime? PaymentDate { get; set; }

        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 件数
        /// </summary>
        public int? TotalQuantity { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        public double? TotalSellPrice { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal? TotalCouponPrice { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 金价标识
        /// </summary>
        public string GoldTag { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 收货信息
        /// </summary>
        public WinOutAccept Accept { get; set; }

        /// <summary>
        /// 明细
        /// </summary>
        public WinOutOrderListEntry[] OrderEntry { get; set; }
    }
}
