namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 成色ID
    /// </summary>
    public static partial class EnumPriceAddId
    {
        /// <summary>
        /// 足金999
        /// </summary>
        public const string PriceAddId999 = "317BE886-9185-4D69-91F2-EB27DE00BD44";

        /// <summary>
        /// 足金999.9
        /// </summary>
        public const string PriceAddId9999 = "AB71DECB-957C-472F-A16A-99BC3A07B641";
    }
}
