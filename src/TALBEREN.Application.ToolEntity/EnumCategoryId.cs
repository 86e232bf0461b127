namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 品类主键
    /// </summary>
    public static partial class EnumCategoryId
    {
        /// <summary>
        /// 素金
        /// </summary>
        public const string GoldTypeIdSZ = "SZ";
    }
}
