namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商城订单状态
    /// </summary>
    public enum OrderStateEnum
    {
        /// <summary>
        /// 待付款
        /// </summary>
        OrderState1 = 1,
        /// <summary>
        /// 待发货
        /// </summary>
        OrderState2 = 2,
        /// <summary>
        /// 已完成
        /// </summary>
        OrderState3 = 3,
        /// <summary>
        /// 已取消
        /// </summary>
        OrderState4 = 4,

        /// <summary>
        /// 未付款
        /// </summary>
        未付款 = 1
    }

    /// <summary>
    /// 商城订单支付状态
    /// </summary>
    public enum PayStatusEnum
    {
        /// <summary>
        /// 待付款
        /// </summary>
        PayStateWaitPayment = 1,
        /// <summary>
        /// 已付款
        /// </summary>
        PayStateIsPaid = 3
    }

    /// <summary>
    /// 商城订单发货状态
    /// </summary>
    public enum PayMentStatusEnum
    {
        /// <summary>
        /// 待发货
        /// </summary>
        ExpressStateWaitSh = 1,
        /// <summary>
        /// 已发货
        /// </summary>
        ExpressStateIsSh = 2
    }
}
