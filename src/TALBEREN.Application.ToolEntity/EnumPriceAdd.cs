namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 加价类别
    /// </summary>
    public enum EnumPriceAdd
    {
        /// <summary>
        /// 固定金价加价
        /// </summary>
        FixedPriceMarkup = 1,

        /// <summary>
        /// 倍率加价
        /// </summary>
        MultipleMarkup = 2,

        /// <summary>
        /// 混合加价
        /// </summary>
        MixedMarkup = 3
    }
}
