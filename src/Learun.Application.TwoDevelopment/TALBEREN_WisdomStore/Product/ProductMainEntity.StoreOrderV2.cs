namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ProductMainEntity
    {
        /// <summary>
        /// 加价品类ID（下单时的商品资料）
        /// </summary>
        public string BuyCategoryId { get; set; }
    }
}
