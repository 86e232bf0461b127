namespace TALBEREN.Application.ToolEntity
{
    public static partial class EnumCategoryId
    {
        /// <summary>
        /// 金条
        /// </summary>
        public const string GoldTypeIdJT = "00000000-0000-0000-0000-000000000602";
    }
}
