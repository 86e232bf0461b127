using System;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderTocEntity
    {
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 门店订单号
        /// </summary>
        public string PalletOrderNo { get; set; }
        /// <summary>
        /// 订单类别：1 微零售
        /// </summary>
        public int? OrderCategory { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }
        /// <summary>
        /// 支付状态：3 已支付
        /// </summary>
        public int? PaymentState { get; set; }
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
        /// 发货状态：2 已发货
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
        /// 删除标记
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 删除时间
        /// </summary>
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
    }
}
