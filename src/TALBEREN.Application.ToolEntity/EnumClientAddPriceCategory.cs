namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 加价类别
    /// </summary>
    public enum EnumClientAddPriceCategory
    {
        /// <summary>
        /// TotalAddPriceRate
        /// </summary>
        TotalAddPriceRate = 1,
        /// <summary>
        /// IsSalesWorkFee
        /// </summary>
        IsSalesWorkFee = 2,
        /// <summary>
        /// IsSalesWorkFee_Car
        /// </summary>
        IsSalesWorkFee_Car = 3
    }
}
