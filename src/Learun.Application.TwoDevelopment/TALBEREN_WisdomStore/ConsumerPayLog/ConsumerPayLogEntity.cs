using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者支付记录（微信支付）
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerPayLog")]
    public class ConsumerPayLogEntity
    {
        #region 实体成员
        /// <summary>
        /// 支付记录ID
        /// </summary>
        [Key]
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
        /// 订单号（微信支付的商户订单号）
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 应付金额
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal? PayAmount { get; set; }
        /// <summary>
        /// 支付标识：1 支付中，2 已支付，3 退款，4 已关闭，5 未支付
        /// </summary>
        public int? PayMark { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 支付截止时间
        /// </summary>
        public string TimeExpire { get; set; }
        /// <summary>
        /// 交易回写方式：1 通知/查询
        /// </summary>
        public int? TradeMode { get; set; }
        /// <summary>
        /// 交易回写时间
        /// </summary>
        public DateTime? TradeDate { get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        public string TradeType { get; set; }
        /// <summary>
        /// 交易状态
        /// </summary>
        public string TradeState { get; set; }
        /// <summary>
        /// 交易状态描述
        /// </summary>
        public string TradeStateDesc { get; set; }
        /// <summary>
        /// 微信支付订单号
        /// </summary>
        public string TransactionId { get; set; }
        /// <summary>
        /// 付款银行
        /// </summary>
        public string BankType { get; set; }
        /// <summary>
        /// 设备号
        /// </summary>
        public string DeviceId { get; set; }
        /// <summary>
        /// 支付完成时间
        /// </summary>
        public string SuccessTime { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        #endregion

        #region 扩展操作
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.PayLogId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
    }
}
