namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 首页数据类型
    /// </summary>
    public static partial class EnumStoreIndexDataType
    {
        /// <summary>
        /// Home
        /// </summary>
        public const int Home = 1;
        /// <summary>
        /// FormalData
        /// </summary>
        public const int FormalData = 2;
        /// <summary>
        /// FinishedData
        /// </summary>
        public const int FinishedData = 3;
        /// <summary>
        /// ProductCharacteristics
        /// </summary>
        public const int ProductCharacteristics = 4;
        /// <summary>
        /// PriceSpecial
        /// </summary>
        public const int PriceSpecial = 5;
        /// <summary>
        /// GoldPriceThree
        /// </summary>
        public const int GoldPriceThree = 6;
        /// <summary>
        /// GoldPriceUnitThree
        /// </summary>
        public const int GoldPriceUnitThree = 7;
        /// <summary>
        /// DiamondInlay
        /// </summary>
        public const int DiamondInlay = 8;
        /// <summary>
        /// DiamondWeight
        /// </summary>
        public const int DiamondWeight = 9;
    }
}
