// Stand-in for the ERP's own records (zbs_Client_References.ICyteVexOrderApiServiceReference): the order rows that the
// order API stand-in keeps in the program's SQLite database.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// ERP 订单
    /// </summary>
    [Table("CyteVex_Order")]
    public class ErpOrderEntity
    {
        [Key]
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
        public string UserId { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 员工ID
        /// </summary>
        public string CustomerEmployeeId { get; set; }
        /// <summary>
        /// 订单状态：1 待付款，2 已付款，3 已发货，4 已完成，-1 已取消
        /// </summary>
        public int? OrderState { get; set; }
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
        /// 有效标识：0 已取消
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 删除标识
        /// </summary>
        public int? DeleteMark { get; set; }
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
        /// 订单来源
        /// </summary>
        public string OrderFrom { get; set; }
        /// <summary>
        /// 金价标识
        /// </summary>
        public string GoldTag { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }
        /// <summary>
        /// 收货电话
        /// </summary>
        public string AcceptMobile { get; set; }
        /// <summary>
        /// 省
        /// </summary>
        public string AcceptProvince { get; set; }
        /// <summary>
        /// 市
        /// </summary>
        public string AcceptCity { get; set; }
        /// <summary>
        /// 区县
        /// </summary>
        public string AcceptCounty { get; set; }
        /// <summary>
        /// 街道
        /// </summary>
        public string AcceptStreet { get; set; }
        /// <summary>
        /// 详细地址
        /// </summary>
        public string AcceptAddress { get; set; }
        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 证书ID
        /// </summary>
        public string CertificateId { get; set; }
    }
}
