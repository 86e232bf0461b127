namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 再次购买
    /// </summary>
    public enum EnumBuyAgain
    {
        /// <summary>
        /// No
        /// </summary>
        No = 0,
        /// <summary>
        /// Yes
        /// </summary>
        Yes = 1
    }
}
