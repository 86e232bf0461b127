using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusOrderModel
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public int? OrderState { get; set; }

        /// <summary>
        /// 订单状态键
        /// </summary>
        public string OrderStateKey { get; set; }

        /// <summary>
        /// 订单状态名称
        /// </summary>
        public string OrderStateName { get; set; }

        /// <summary>
        /// 支付状态
        /// </summary>
        public int? PaymentState { get; set; }

        /// <summary>
        /// 发货状态
        /// </summary>
        public int? ExpressState { get; set; }

        /// <summary>
        /// 有效标识
        /// </summary>
        public int EnabledMark { get; set; }

        /// <summary>
        /// 订单类别
        /// </summary>
        public int? OrderCategory { get; set; }

        /// <summary>
        /// 订单来源
        /// </summary>
        public string OrderFrom { get; set; }

        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 金价标识
        /// </summary>
        public string Tags { get; set; }

        /// <summary>
        /// 评价时间
        /// </summary>
        public string CommentDate { get; set; }

        /// <summary>
        /// 评价标识
        /// </summary>
        public int CommentMark { get; set; }

        /// <summary>
        /// 评价星级
        /// </summary>
        public int CommentStar { get; set; }

        /// <summary>
        /// 收货信息
        /// </summary>
        public OutAccept Accept { get; set; }

        /// <summary>
        /// 证书ID
        /// </summary>
        public string CertificateId { get; set; }

        /// <summary>
        /// 证书类别ID
        /// </summary>
        public string CertificateCategoryId { get; set; }

        /// <summary>
        /// 导购会员信息
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }

        /// <summary>
        /// 订单明细
        /// </summary>
        public List<PlusOrderEntry> OrderEntry { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal TotalCouponPrice { get; set; }

        /// <summary>
        /// 利润
        /// </summary>
        public double TotalProfitPrice { get; set; }

        /// <summary>
        /// 工费合计
        /// </summary>
        public double? TotalWorkFee { get; set; }

        /// <summary>
        /// 证书费合计
        /// </summary>
        public double? TotalCertificatePrice { get; set; }

        /// <summary>
        /// 转单提示
        /// </summary>
        public string ConversionOrderTime { get; set; }

        /// <summary>
        /// 付款提示
        /// </summary>
        public string PayMentOrderTime { get; set; }

        /// <summary>
        /// 关单标识
        /// </summary>
        public int OrderCloseMark { get; set; }

        /// <summary>
        /// 关单倒计时（秒）
        /// </summary>
        public double OrderCloseTime { get; set; }

        /// <summary>
        /// 关单开始时间
        /// </summary>
        public string OrderCloseStartTime { get; set; }

        /// <summary>
        /// 关单结束时间
        /// </summary>
        public string OrderCloseEndTime { get; set; }
    }
}
