namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 品类子项编号
    /// </summary>
    public static partial class EnumCategoryItemId
    {
        /// <summary>
        /// 投资金条
        /// </summary>
        public const string CategoryItemIdTZJT = "6C5E2F3A-1B84-4D2A-9E2B-7A1F0C9D4E31";
    }
}
