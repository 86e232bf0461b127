namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 金料主键
    /// </summary>
    public static partial class EnumGoldType
    {
        /// <summary>
        /// GoldTypeId18K
        /// </summary>
        public const string GoldTypeId18K = "18K";
        /// <summary>
        /// GoldTypeId999
        /// </summary>
        public const string GoldTypeId999 = "999";
        /// <summary>
        /// GoldTypeId9999
        /// </summary>
        public const string GoldTypeId9999 = "9999";
        /// <summary>
        /// GoldTypeId99999
        /// </summary>
        public const string GoldTypeId99999 = "99999";
    }
}
