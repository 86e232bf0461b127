namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 应用数据类型（StoreCommon.GetCurrAppId 的取值）
    /// </summary>
    public enum AppDataType
    {
        /// <summary>
        /// 现享（只展示售价不低于成本价的商品）
        /// </summary>
        AS = 1,
        /// <summary>
        /// 推推
        /// </summary>
        TT = 2
    }

    /// <summary>
    /// 自建活动分类
    /// </summary>
    public enum CustomSpecialMainCategory
    {
        /// <summary>
        /// 个性化限时活动
        /// </summary>
        LimitActivity = 11
    }

    /// <summary>
    /// 商品证书（主石标志）
    /// </summary>
    public enum ProductCertificate
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// GIA证书（活动商品）
        /// </summary>
        GIA = 2
    }
}
