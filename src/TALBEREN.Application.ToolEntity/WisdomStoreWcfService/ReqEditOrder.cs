
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 编辑订单
    /// </summary>
    public partial class ReqEditOrder
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 管理员ID
        /// </summary>
        public string CustomerAdminMainId { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public int? OrderState { get; set; }
        /// <summary>
        /// 专属顾问微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 1=已支付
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
        /// 1=完成
        /// </summary>
        public int? CompleteMark { get; set; }
        /// <summary>
        /// 1=已发货
        /// </summary>
        public int? ExpressMark { get; set; }
        /// <summary>
        /// 1=取消
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 1=删除
        /// </summary>
        public int? DeleteMark { get; set; }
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
        /// 备注
        /// </summary>
        public string Description { get; set; }
    }
}
