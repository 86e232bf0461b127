namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 加价体系主键
    /// </summary>
    public static partial class EnumPriceAddId
    {
        /// <summary>
        /// PriceAddId999
        /// </summary>
        public const string PriceAddId999 = "999";
        /// <summary>
        /// PriceAddId9999
        /// </summary>
        public const string PriceAddId9999 = "9999";
    }
}
