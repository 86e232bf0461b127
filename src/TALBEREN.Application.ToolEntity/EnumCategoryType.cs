namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 专题类别
    /// </summary>
    public enum EnumCategoryType
    {
        /// <summary>
        /// 首页专题
        /// </summary>
        Home = 1
    }
}
