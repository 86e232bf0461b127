namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 成色编号
    /// </summary>
    public static partial class EnumGoldType
    {
        /// <summary>
        /// 足金999
        /// </summary>
        public const string GoldTypeId999 = "fcad7007-7e00-49e4-1bad-318b4d27c0c4";

        /// <summary>
        /// 足金999.9
        /// </summary>
        public const string GoldTypeId9999 = "b001d938-7f4e-3ffa-46d2-2d8d69afa54f";

        /// <summary>
        /// 足金999.99
        /// </summary>
        public const string GoldTypeId99999 = "7e090280-a215-e758-3e91-94a490c5904c";

        /// <summary>
        /// 18K金
        /// </summary>
        public const string GoldTypeId18K = "f2a936bb-a06e-eead-49aa-6b72f08b9e03";
    }
}
