namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户账号（客户服务用到的字段）
    /// </summary>
    public partial class ClientCustomerMainEntity
    {
        /// <summary>
        /// 金价V2设置标记
        /// </summary>
        public int? ShopGoldPriceV2SetMark { get; set; }
    }
}
