namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 附加费编号
    /// </summary>
    public static partial class EnumPriceAddId
    {
        /// <summary>
        /// 足金999附加费
        /// </summary>
        public const string PriceAddId999 = "4968E5DE-C9CE-8075-1D57-8B8E824329EE";

        /// <summary>
        /// 足金999.9附加费
        /// </summary>
        public const string PriceAddId9999 = "BDD65E96-94D4-9B55-B5C9-1242571D76DF";
    }
}
