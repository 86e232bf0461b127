using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单（机构端）
    /// </summary>
    [Table("TJ_WisdomStore_ClientOrder")]
    public partial class ClientOrderEntity
    {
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
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 顾客ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 顾客微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 订单状态 1=待确认 2=已确认 3=已完成
        /// </summary>
        public int? OrderState { get; set; }
        /// <summary>
        /// 支付状态 1=待支付 3=已支付
        /// </summary>
        public int? PaymentState { get; set; }
        /// <summary>
        /// 订单类型 1=邮寄单 2=自取单
        /// </summary>
        public int? AcceptType { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal? TotalPrice { get; set; }
        /// <summary>
        /// 证书组ID
        /// </summary>
        public string CertificateId { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.OrderId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.EnabledMark = this.EnabledMark ?? 1;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.OrderId = keyValue;
        }
        /// <summary>
        /// 消费者订单ID
        /// </summary>
        public string ReqOrderToc { get; set; }
        /// <summary>
        /// 快递单号
        /// </summary>
        public string ExpressNo { get; set; }
        /// <summary>
        /// 收货电话
        /// </summary>
        public string AcceptMobile { get; set; }
    }
}
