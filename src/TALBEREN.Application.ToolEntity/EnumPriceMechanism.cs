namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 标价机制编号
    /// </summary>
    public static partial class EnumPriceMechanism
    {
        /// <summary>
        /// 足金克价
        /// </summary>
        public const string AUPriceMechanism = "BA77EF2B-E8B3-DE04-61E2-D415D40AB9B5";

        /// <summary>
        /// 综合定价
        /// </summary>
        public const string ZHPriceMechanism = "1F5AD5F1-35A1-730B-CB15-7F67A74C7E1E";

        /// <summary>
        /// 18K金克价
        /// </summary>
        public const string AU750PriceMechanism = "F22DB4B4-D400-32D5-D164-9FF92FD6ECFE";

        /// <summary>
        /// 3D硬金
        /// </summary>
        public const string PriceMechanism3D = "359C00D9-92F9-96FA-D7F6-18E5A9B129F8";

        /// <summary>
        /// 5G黄金
        /// </summary>
        public const string PriceMechanism5G = "B9274F63-A248-9B40-F603-D31A5DCF3794";

        /// <summary>
        /// 古法金
        /// </summary>
        public const string PriceMechanismGF = "56D34324-AD0A-9920-E5D8-EA1881DA5AB4";

        /// <summary>
        /// 金条
        /// </summary>
        public const string PriceMechanismJT = "79B610D7-9BA6-586C-10AE-96633C73FFD7";

        /// <summary>
        /// 一口价
        /// </summary>
        public const string PriceMechanismUnit = "1D2CA490-1008-5822-513F-6FDBDD6FA6E1";

        /// <summary>
        /// 套链
        /// </summary>
        public const string PriceMechanismTL = "F740AEED-7CCC-1F2E-BCFB-D94301BBAA43";

        /// <summary>
        /// 金钞
        /// </summary>
        public const string PriceMechanismJC = "64C8DC14-B3AF-47EF-7F4D-5DBCBCD0A94B";

        /// <summary>
        /// IP联名
        /// </summary>
        public const string PriceMechanismIP = "C3B7A000-63C0-2D2B-9560-345A0D746C97";

        /// <summary>
        /// 银饰
        /// </summary>
        public const string PriceMechanismYS = "850E7963-C928-3EED-0230-543CAEB7D99D";

        /// <summary>
        /// 金条加价
        /// </summary>
        public const string PriceMechanismJTJJ = "89010F41-6F68-36B4-23E2-C1ADCA6BE429";

        /// <summary>
        /// 裸钻
        /// </summary>
        public const string PriceMechanismLZ = "DB02AAFE-AC27-F2D4-8A1C-5B78B0F280A3";

        /// <summary>
        /// 5D硬金
        /// </summary>
        public const string PriceMechanism5D = "F3A6413D-977E-DA41-52CB-FA05B35332C9";

        /// <summary>
        /// 铂金PT950克价
        /// </summary>
        public const string PriceMechanismPT950 = "A7781E1D-ADD8-61C8-DDBE-F2E55FC61BED";

        /// <summary>
        /// 铂金PT950一口价
        /// </summary>
        public const string PriceMechanismPT950B = "F5980C34-7CE7-7CD8-3624-FEE13472C9CD";

        /// <summary>
        /// 金镶玉
        /// </summary>
        public const string PriceMechanismJXY = "8DDAF15F-CD1E-E996-666E-425259C66E2A";

        /// <summary>
        /// 成品配饰
        /// </summary>
        public const string PriceMechanismCPSC = "33349B7B-4B0A-F490-89A3-C32B3872334F";

        /// <summary>
        /// 钻石镶嵌
        /// </summary>
        public const string PriceMechanismZSXQ = "BA4030EE-86FB-A757-EB66-C38200D0D1AA";

        /// <summary>
        /// 铂金镶嵌
        /// </summary>
        public const string PriceMechanismBJXQ = "C99194C4-43C0-EEE9-6ED7-FEAC283D08C6";

        /// <summary>
        /// 特价大钻
        /// </summary>
        public const string PriceMechanismTJDZ = "7F613D5C-3498-E892-4B89-B1593F8781DB";

        /// <summary>
        /// 黄金镶嵌
        /// </summary>
        public const string PriceMechanismHJXQ = "A52ED040-F7DF-9562-A2FB-0930B9B5DB9E";

        /// <summary>
        /// 精品黄金
        /// </summary>
        public const string PriceMechanismJPHJ = "33D92EB0-0AEB-A9E4-4C0C-F529F62E407C";
    }
}
