namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 专题的展示样式
    /// </summary>
    public enum EnumCustomStyle
    {
        /// <summary>
        /// 普通专题
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 自定义扩展样式（海报）
        /// </summary>
        ExtendStyle = 11
    }
}
