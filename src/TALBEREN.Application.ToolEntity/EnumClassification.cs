namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 金特色品类主键
    /// </summary>
    public static partial class EnumClassification
    {
        /// <summary>
        /// AU3D
        /// </summary>
        public const string AU3D = "AU3D";
        /// <summary>
        /// AU5G
        /// </summary>
        public const string AU5G = "AU5G";
        /// <summary>
        /// AU750Fense
        /// </summary>
        public const string AU750Fense = "AU750Fense";
        /// <summary>
        /// AU750GoldenYellow
        /// </summary>
        public const string AU750GoldenYellow = "AU750GoldenYellow";
        /// <summary>
        /// AU750Red
        /// </summary>
        public const string AU750Red = "AU750Red";
        /// <summary>
        /// AU750White
        /// </summary>
        public const string AU750White = "AU750White";
        /// <summary>
        /// AU750Yellow
        /// </summary>
        public const string AU750Yellow = "AU750Yellow";
        /// <summary>
        /// AU999
        /// </summary>
        public const string AU999 = "AU999";
        /// <summary>
        /// AUGF
        /// </summary>
        public const string AUGF = "AUGF";
        /// <summary>
        /// AUJXY
        /// </summary>
        public const string AUJXY = "AUJXY";
        /// <summary>
        /// AUZZ
        /// </summary>
        public const string AUZZ = "AUZZ";
        /// <summary>
        /// PT950
        /// </summary>
        public const string PT950 = "PT950";
    }
}
