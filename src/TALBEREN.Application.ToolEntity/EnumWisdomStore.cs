namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 智慧门店枚举
    /// </summary>
    public class EnumWisdomStore
    {
        /// <summary>
        /// 订单状态
        /// </summary>
        public enum OrderState
        {
            /// <summary>
            /// 待确认（商城下单，待门店确认）
            /// </summary>
            Await = 1,
            /// <summary>
            /// 已确认（已转为门店订单）
            /// </summary>
            Confirm = 2
        }

        /// <summary>
        /// 订单类别
        /// </summary>
        public enum OrderCategory
        {
            /// <summary>
            /// 微零售
            /// </summary>
            WiRetail = 1
        }

        /// <summary>
        /// 优惠券使用标识
        /// </summary>
        public enum CouponUseMark
        {
            /// <summary>
            /// 未使用
            /// </summary>
            Un_Use = 0,
            /// <summary>
            /// 已使用
            /// </summary>
            Used = 1
        }

        /// <summary>
        /// 优惠券过期标识
        /// </summary>
        public enum CouponExpirationMark
        {
            /// <summary>
            /// 未过期
            /// </summary>
            UnExpired = 0,
            /// <summary>
            /// 已过期
            /// </summary>
            Expired = 1
        }

        /// <summary>
        /// 优惠券发放方式
        /// </summary>
        public enum CouponDistributeType
        {
            /// <summary>
            /// 店铺购买（下单领取）
            /// </summary>
            ShopBuy = 1
        }
    }
}
