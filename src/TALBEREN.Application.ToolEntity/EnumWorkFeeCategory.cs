namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 工费类别
    /// </summary>
    public enum EnumWorkFeeCategory
    {
        /// <summary>
        /// IsSalesWorkFee
        /// </summary>
        IsSalesWorkFee = 1,
        /// <summary>
        /// IsSalesPrecious
        /// </summary>
        IsSalesPrecious = 2
    }
}
