namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 金重展示标记
    /// </summary>
    public enum GoldWeightShopMark
    {
        /// <summary>
        /// ShowGoldWeight
        /// </summary>
        ShowGoldWeight = 0,
        /// <summary>
        /// NotShowGoldWeight
        /// </summary>
        NotShowGoldWeight = 1
    }
}
