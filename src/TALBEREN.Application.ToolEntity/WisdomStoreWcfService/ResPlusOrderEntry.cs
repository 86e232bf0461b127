using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商城订单明细
    /// </summary>
    public partial class ResPlusOrderEntry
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
        /// 订单类别
        /// </summary>
        public int OrderCategory { get; set; }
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
        /// 订单金额
        /// </summary>
        public decimal? TotalPrice { get; set; }
        /// <summary>
        /// 优惠券抵扣金额
        /// </summary>
        public decimal TotalCouponPrice { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }
        /// <summary>
        /// 收货人手机
        /// </summary>
        public string AcceptMobile { get; set; }
        /// <summary>
        /// 收货地址
        /// </summary>
        public string AcceptAddress { get; set; }
        /// <summary>
        /// 当前基础金价
        /// </summary>
        public decimal? GoldPrice { get; set; }
        /// <summary>
        /// 证书组
        /// </summary>
        public string CertificateName { get; set; }
        /// <summary>
        /// 顾客
        /// </summary>
        public string ConsumerName { get; set; }
        /// <summary>
        /// 专属顾问
        /// </summary>
        public string ClerkNickname { get; set; }
        /// <summary>
        /// 订单商品
        /// </summary>
        public List<ResOrderEntryModel> OrderEntrys { get; set; }
    }
}
