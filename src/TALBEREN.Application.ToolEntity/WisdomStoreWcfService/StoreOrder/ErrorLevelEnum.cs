namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 购物车商品不可下单的原因等级
    /// </summary>
    public enum ErrorLevelEnum
    {
        /// <summary>
        /// 商品已下架
        /// </summary>
        StockEnabledMark = 1,

        /// <summary>
        /// 库存不足
        /// </summary>
        StockTitleOut = 2
    }
}
