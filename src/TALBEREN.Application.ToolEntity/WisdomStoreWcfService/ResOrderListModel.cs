using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 机构端订单
    /// </summary>
    public partial class ResOrderListModel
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
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 门店客户编码
        /// </summary>
        public string CustomerEnCode { get; set; }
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
        /// 订单类型
        /// </summary>
        public int? AcceptType { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal? TotalPrice { get; set; }
        /// <summary>
        /// 顾客
        /// </summary>
        public string ConsumerName { get; set; }
        /// <summary>
        /// 专属顾问
        /// </summary>
        public string ClerkNickname { get; set; }
        /// <summary>
        /// 证书组
        /// </summary>
        public string CertificateName { get; set; }
        /// <summary>
        /// 神话会员标识
        /// </summary>
        public bool Four9ToThree9Mark { get; set; }
        /// <summary>
        /// 下单时间
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// 订单商品
        /// </summary>
        public List<ResOrderEntryModel> OrderEntrys { get; set; }
    }
}
