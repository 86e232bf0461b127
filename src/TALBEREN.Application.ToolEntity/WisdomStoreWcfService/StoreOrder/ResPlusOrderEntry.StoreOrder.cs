using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单详情
    /// </summary>
    public partial class ResPlusOrderEntry
    {
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 支付标识
        /// </summary>
        public int? PayMark { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public string PaymentMode { get; set; }
        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime? PaymentDate { get; set; }
        /// <summary>
        /// 件数
        /// </summary>
        public int? TotalQuantity { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        public double? TotalSellPrice { get; set; }
        /// <summary>
        /// 会员金价
        /// </summary>
        public decimal? PLUSGoldPrice { get; set; }
        /// <summary>
        /// 总克重
        /// </summary>
        public decimal? TotalGoldWeight { get; set; }
        /// <summary>
        /// 付款倒计时（秒）
        /// </summary>
        public int? Countdown { get; set; }
        /// <summary>
        /// 收货信息
        /// </summary>
        public OutAccept Accept { get; set; }
        /// <summary>
        /// 证书
        /// </summary>
        public OutCertificate Certificate { get; set; }
        /// <summary>
        /// 明细
        /// </summary>
        public List<PlusOrderEntry> OrderEntry { get; set; }
        /// <summary>
        /// 付款倒计时：下单后两小时内付款；含金条的订单半小时内付款
        /// </summary>
        /// <param name="jtGoldWeight">金条克重</param>
        public void GetOrderCountdown(double jtGoldWeight)
        {
            DateTime created;
            if (!DateTime.TryParse(CreateDate, out created) || PayMark == 1 || EnabledMark == 0)
            {
                Countdown = 0;
                return;
            }
            var expire = created.AddMinutes(jtGoldWeight > 0 ? 30 : 120);
            Countdown = Math.Max(0, (int)(expire - DateTime.Now).TotalSeconds);
        }
    }
}
