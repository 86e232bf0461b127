namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 搜索键
    /// </summary>
    public static partial class EnumSearchKey
    {
        /// <summary>
        /// 品类
        /// </summary>
        public const string CategoryId = "CategoryId";

        /// <summary>
        /// 品类子项
        /// </summary>
        public const string CategoryItemId = "CategoryItemId";

        /// <summary>
        /// 大类
        /// </summary>
        public const string ClassificationId = "ClassificationId";

        /// <summary>
        /// 成色
        /// </summary>
        public const string GoldTypeItemId = "GoldTypeItemId";

        /// <summary>
        /// 标价机制
        /// </summary>
        public const string PriceMechanismIds = "PriceMechanismIds";

        /// <summary>
        /// 标签
        /// </summary>
        public const string TagItemId = "TagItemId";

        /// <summary>
        /// 金重
        /// </summary>
        public const string GoldWeight = "GoldWeight";
    }
}
