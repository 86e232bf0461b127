namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 加价模式
    /// </summary>
    public enum EnumClientAddPriceModel
    {
        /// <summary>
        /// IsSalesPrice
        /// </summary>
        IsSalesPrice = 1,
        /// <summary>
        /// IsSalesWorkFee
        /// </summary>
        IsSalesWorkFee = 2
    }
}
