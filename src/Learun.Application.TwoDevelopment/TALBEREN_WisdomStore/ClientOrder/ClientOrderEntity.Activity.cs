namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单：下单人类型（活动任务按其计数）
    /// </summary>
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// 下单人类型（1会员）
        /// </summary>
        public int? ConsumerType { get; set; }
    }
}
