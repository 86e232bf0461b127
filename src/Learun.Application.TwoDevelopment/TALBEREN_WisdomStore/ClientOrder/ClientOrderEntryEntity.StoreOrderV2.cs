namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderEntryEntity
    {
        /// <summary>
        /// 下单时的商品快照（JSON）
        /// </summary>
        public string GoodsJson { get; set; }
        /// <summary>
        /// 商品参数
        /// </summary>
        public string Parameters { get; set; }
    }
}
