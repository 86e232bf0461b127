namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 金种ID
    /// </summary>
    public static class EnumGoldType
    {
        /// <summary>
        /// 足金9999
        /// </summary>
        public const string GoldTypeId9999 = "Au9999";
    }
}
