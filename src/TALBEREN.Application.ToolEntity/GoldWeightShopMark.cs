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
        NotShowGoldWeight = 1,

        /// <summary>
        /// 功能开启
        /// </summary>
        FuncOpen = 0,

        /// <summary>
        /// 功能屏蔽
        /// </summary>
        FuncBlock = 1
    }
}
