namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单：订单与下单人类型（活动任务按其计数）
    /// </summary>
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// 订单类型（1商城订单）
        /// </summary>
        public int? OrderType { get; set; }
        /// <summary>
        /// 下单人类型（1会员）
        /// </summary>
        public int? ConsumerType { get; set; }
    }
}
