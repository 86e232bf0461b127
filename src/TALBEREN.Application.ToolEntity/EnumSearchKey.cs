namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 商品搜索字段名
    /// </summary>
    public static partial class EnumSearchKey
    {
        /// <summary>
        /// CategoryId
        /// </summary>
        public const string CategoryId = "CategoryId";
        /// <summary>
        /// CategoryItemId
        /// </summary>
        public const string CategoryItemId = "CategoryItemId";
        /// <summary>
        /// Claritys
        /// </summary>
        public const string Claritys = "Claritys";
        /// <summary>
        /// ClassificationId
        /// </summary>
        public const string ClassificationId = "ClassificationId";
        /// <summary>
        /// Colors
        /// </summary>
        public const string Colors = "Colors";
        /// <summary>
        /// GoldTypeItemId
        /// </summary>
        public const string GoldTypeItemId = "GoldTypeItemId";
        /// <summary>
        /// GoldWeight
        /// </summary>
        public const string GoldWeight = "GoldWeight";
        /// <summary>
        /// PriceMechanismIds
        /// </summary>
        public const string PriceMechanismIds = "PriceMechanismIds";
        /// <summary>
        /// StockSizes
        /// </summary>
        public const string StockSizes = "StockSizes";
        /// <summary>
        /// StoneWeights
        /// </summary>
        public const string StoneWeights = "StoneWeights";
        /// <summary>
        /// TagItemId
        /// </summary>
        public const string TagItemId = "TagItemId";
    }
}
