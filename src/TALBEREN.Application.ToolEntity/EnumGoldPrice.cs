namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 金价方式
    /// </summary>
    public enum EnumGoldPrice
    {
        /// <summary>
        /// 系统金价加价
        /// </summary>
        SystemPrice = 1,

        /// <summary>
        /// 自定义固定金价
        /// </summary>
        CustomPrice = 2
    }
}
