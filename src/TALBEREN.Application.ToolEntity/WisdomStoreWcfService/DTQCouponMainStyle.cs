namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 卡券专栏样式（名称：主样式编码_详情样式编码）
    /// </summary>
    public enum DTQCouponMainStyle
    {
        /// <summary>
        /// 卡券专栏样式一
        /// </summary>
        DTQCouponMainStyle1
    }
}
