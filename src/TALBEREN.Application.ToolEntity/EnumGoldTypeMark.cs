namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 金料类别标记
    /// </summary>
    public enum EnumGoldTypeMark
    {
        /// <summary>
        /// GoldTypeIdZJ
        /// </summary>
        GoldTypeIdZJ = 1,
        /// <summary>
        /// GoldTypeIdKJ
        /// </summary>
        GoldTypeIdKJ = 2,
        /// <summary>
        /// GoldTypeIdPT
        /// </summary>
        GoldTypeIdPT = 3,
        /// <summary>
        /// GoldTypeIdZP
        /// </summary>
        GoldTypeIdZP = 4
    }
}
