namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 品类项主键
    /// </summary>
    public static partial class EnumCategoryItemId
    {
        /// <summary>
        /// CategoryItemIdLFSZ
        /// </summary>
        public const string CategoryItemIdLFSZ = "LFSZ";
        /// <summary>
        /// CategoryItemIdTZJT
        /// </summary>
        public const string CategoryItemIdTZJT = "TZJT";
    }
}
