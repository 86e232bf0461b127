namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 智慧门店枚举
    /// </summary>
    public static class EnumWisdomStore
    {
        /// <summary>
        /// 优惠券发放方式
        /// </summary>
        public enum CouponDistributeType
        {
            /// <summary>
            /// 门店发放
            /// </summary>
            ShopSend = 1,

            /// <summary>
            /// 到店购买
            /// </summary>
            ShopBuy = 2
        }
    }
}
