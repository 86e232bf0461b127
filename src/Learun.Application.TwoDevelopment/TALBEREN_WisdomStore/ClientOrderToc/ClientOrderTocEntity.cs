using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 零售订单
    /// </summary>
    [Table("TJ_WisdomStore_ClientOrderToc")]
    public partial class ClientOrderTocEntity
    {
        #region 实体成员
        /// <summary>
        /// 订单ID
        /// </summary>
        [Key]
        public string OrderId { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 商城订单号
        /// </summary>
        public string OrderNoToc { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerEmployeeId { get; set; }
        /// <summary>
        /// 顾问昵称
        /// </summary>
        public string ClerkNickName { get; set; }
        /// <summary>
        /// 下单会员昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 下单会员手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 订单总金额
        /// </summary>
        public decimal? TotalPrice { get; set; }
        /// <summary>
        /// 订单状态：0 待确认，1 已下单，2 已付款，3 已发货，4 已完成，-1 已取消
        /// </summary>
        public int? OrderState { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 下单会员微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 下单会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 订单类别（6=专属顾问订单）
        /// </summary>
        public int? OrderCategory { get; set; }
        /// <summary>
        /// 订单类型 1=邮寄单 2=自取单
        /// </summary>
        public int? AcceptType { get; set; }
        /// <summary>
        /// 支付状态 1=待支付 3=已支付
        /// </summary>
        public int? PaymentState { get; set; }
        /// <summary>
        /// 优惠券抵扣金额
        /// </summary>
        public decimal? TotalCouponPrice { get; set; }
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
        /// 转单标志 1=已转单
        /// </summary>
        public int? ConversionMark { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime? PaymentDate { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public string PaymentMode { get; set; }
        /// <summary>
        /// 支付单号
        /// </summary>
        public string PaymentNo { get; set; }
        /// <summary>
        /// 完成时间
        /// </summary>
        public DateTime? CompleteDate { get; set; }
        /// <summary>
        /// 发货状态 2=已发货
        /// </summary>
        public int? ExpressState { get; set; }
        /// <summary>
        /// 发货时间
        /// </summary>
        public DateTime? ExpressDate { get; set; }
        /// <summary>
        /// 取消时间
        /// </summary>
        public DateTime? EnabledDate { get; set; }
        /// <summary>
        /// 转单后的门店订单号
        /// </summary>
        public string PalletOrderNo { get; set; }
        #endregion
        /// <summary>
        /// 订单来源（线下时为客户说明）
        /// </summary>
        public string OrderFrom { get; set; }
    }
}
