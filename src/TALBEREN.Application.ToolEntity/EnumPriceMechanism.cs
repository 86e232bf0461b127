namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 价格机制主键
    /// </summary>
    public static partial class EnumPriceMechanism
    {
        /// <summary>
        /// AU750PriceMechanism
        /// </summary>
        public const string AU750PriceMechanism = "AU750PriceMechanism";
        /// <summary>
        /// AUPriceMechanism
        /// </summary>
        public const string AUPriceMechanism = "AUPriceMechanism";
        /// <summary>
        /// PriceMechanism3D
        /// </summary>
        public const string PriceMechanism3D = "PriceMechanism3D";
        /// <summary>
        /// PriceMechanism5D
        /// </summary>
        public const string PriceMechanism5D = "PriceMechanism5D";
        /// <summary>
        /// PriceMechanism5G
        /// </summary>
        public const string PriceMechanism5G = "PriceMechanism5G";
        /// <summary>
        /// PriceMechanismBJXQ
        /// </summary>
        public const string PriceMechanismBJXQ = "PriceMechanismBJXQ";
        /// <summary>
        /// PriceMechanismCPSC
        /// </summary>
        public const string PriceMechanismCPSC = "PriceMechanismCPSC";
        /// <summary>
        /// PriceMechanismGF
        /// </summary>
        public const string PriceMechanismGF = "PriceMechanismGF";
        /// <summary>
        /// PriceMechanismHJXQ
        /// </summary>
        public const string PriceMechanismHJXQ = "PriceMechanismHJXQ";
        /// <summary>
        /// PriceMechanismIP
        /// </summary>
        public const string PriceMechanismIP = "PriceMechanismIP";
        /// <summary>
        /// PriceMechanismJC
        /// </summary>
        public const string PriceMechanismJC = "PriceMechanismJC";
        /// <summary>
        /// PriceMechanismJPHJ
        /// </summary>
        public const string PriceMechanismJPHJ = "PriceMechanismJPHJ";
        /// <summary>
        /// PriceMechanismJT
        /// </summary>
        public const string PriceMechanismJT = "PriceMechanismJT";
        /// <summary>
        /// PriceMechanismJTJJ
        /// </summary>
        public const string PriceMechanismJTJJ = "PriceMechanismJTJJ";
        /// <summary>
        /// PriceMechanismJXY
        /// </summary>
        public const string PriceMechanismJXY = "PriceMechanismJXY";
        /// <summary>
        /// PriceMechanismLDXL
        /// </summary>
        public const string PriceMechanismLDXL = "PriceMechanismLDXL";
        /// <summary>
        /// PriceMechanismLZ
        /// </summary>
        public const string PriceMechanismLZ = "PriceMechanismLZ";
        /// <summary>
        /// PriceMechanismPT950
        /// </summary>
        public const string PriceMechanismPT950 = "PriceMechanismPT950";
        /// <summary>
        /// PriceMechanismPT950B
        /// </summary>
        public const string PriceMechanismPT950B = "PriceMechanismPT950B";
        /// <summary>
        /// PriceMechanismPT999
        /// </summary>
        public const string PriceMechanismPT999 = "PriceMechanismPT999";
        /// <summary>
        /// PriceMechanismTJDZ
        /// </summary>
        public const string PriceMechanismTJDZ = "PriceMechanismTJDZ";
        /// <summary>
        /// PriceMechanismTL
        /// </summary>
        public const string PriceMechanismTL = "PriceMechanismTL";
        /// <summary>
        /// PriceMechanismUnit
        /// </summary>
        public const string PriceMechanismUnit = "PriceMechanismUnit";
        /// <summary>
        /// PriceMechanismYS
        /// </summary>
        public const string PriceMechanismYS = "PriceMechanismYS";
        /// <summary>
        /// PriceMechanismZSXQ
        /// </summary>
        public const string PriceMechanismZSXQ = "PriceMechanismZSXQ";
        /// <summary>
        /// ZHPriceMechanism
        /// </summary>
        public const string ZHPriceMechanism = "ZHPriceMechanism";
    }
}
