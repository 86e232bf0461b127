namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 工费单位
    /// </summary>
    public enum EnumFeePriceUnit
    {
        /// <summary>
        /// FeePriceUnitGram
        /// </summary>
        FeePriceUnitGram = 1,
        /// <summary>
        /// FeePriceUnitPiece
        /// </summary>
        FeePriceUnitPiece = 2,
        /// <summary>
        /// FeePriceUnitWeiKuanChenBen
        /// </summary>
        FeePriceUnitWeiKuanChenBen = 3
    }
}
