namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 数量标记
    /// </summary>
    public enum EnumNumMark
    {
        /// <summary>
        /// zero
        /// </summary>
        zero = 0,
        /// <summary>
        /// one
        /// </summary>
        one = 1
    }
}
