namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 库存属性类别
    /// </summary>
    public enum StockEntrys
    {
        /// <summary>
        /// 尺寸
        /// </summary>
        尺寸 = 1,
        /// <summary>
        /// 主石克拉
        /// </summary>
        主石克拉 = 2,
        /// <summary>
        /// 颜色
        /// </summary>
        颜色 = 3,
        /// <summary>
        /// 净度
        /// </summary>
        净度 = 4,
        /// <summary>
        /// 副钻克拉
        /// </summary>
        副钻克拉 = 5
    }
}
