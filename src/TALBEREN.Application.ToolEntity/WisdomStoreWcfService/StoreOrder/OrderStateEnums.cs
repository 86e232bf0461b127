namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 支付标识（改单请求）
    /// </summary>
    public enum EnumPayMark
    {
        /// <summary>
        /// 支付
        /// </summary>
        支付 = 1
    }

    /// <summary>
    /// 付款状态（商城订单）
    /// </summary>
    public enum EnumPaymentState
    {
        /// <summary>
        /// 已付款
        /// </summary>
        已付款 = 3
    }

    /// <summary>
    /// 完成标识（改单请求）
    /// </summary>
    public enum EnumCompleteMark
    {
        /// <summary>
        /// 完成
        /// </summary>
        完成 = 1
    }

    /// <summary>
    /// 订单状态（商城订单）
    /// </summary>
    public enum EnumOrderState
    {
        /// <summary>
        /// 已完成
        /// </summary>
        已完成 = 4,

        /// <summary>
        /// 已取消
        /// </summary>
        已取消 = -1
    }

    /// <summary>
    /// 发货标识（改单请求）
    /// </summary>
    public enum EnumExpressMark
    {
        /// <summary>
        /// 发货
        /// </summary>
        发货 = 1
    }

    /// <summary>
    /// 发货状态：1 未发货，2 已发货
    /// </summary>
    public enum EnumExpressState
    {
        /// <summary>
        /// 已发货
        /// </summary>
        已发货 = 2
    }

    /// <summary>
    /// 删除标识
    /// </summary>
    public enum EnumDeleteMark
    {
        /// <summary>
        /// 删除（改单请求）
        /// </summary>
        删除 = 1,

        /// <summary>
        /// 已删除（订单）
        /// </summary>
        已删除 = 1
    }

    /// <summary>
    /// 收款方式类别
    /// </summary>
    public enum EnumPayCategory
    {
        /// <summary>
        /// 微信支付
        /// </summary>
        微信支付 = 1
    }

    /// <summary>
    /// 银行类别
    /// </summary>
    public enum EnumBankCategory
    {
        /// <summary>
        /// 国有银行
        /// </summary>
        国有银行 = 1
    }

    /// <summary>
    /// 订单类别（商城订单 OrderCategory）
    /// </summary>
    public enum EnumOrderCategory
    {
        /// <summary>
        /// 门店订单
        /// </summary>
        storeOrder = 1,

        /// <summary>
        /// 门店订单（三方）
        /// </summary>
        storeOrder3 = 3
    }

    /// <summary>
    /// 订单类别（订单详情的判断）
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 加盟商客户订单
        /// </summary>
        加盟商客户订单 = 3
    }

    /// <summary>
    /// 订单状态（订单详情的判断）
    /// </summary>
    public enum OrderStateEnum
    {
        /// <summary>
        /// 未付款
        /// </summary>
        未付款 = 1,
        /// <summary>
        /// 待付款（商城订单）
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
        OrderState4 = 4
    }

    /// <summary>
    /// 付款状态（订单详情的判断）
    /// </summary>
    public enum OrderPaymentStateEnum
    {
        /// <summary>
        /// 已退款
        /// </summary>
        已退款 = 4
    }

    /// <summary>
    /// 应用类别：1 线下，2 小程序
    /// </summary>
    public enum AppType
    {
        /// <summary>
        /// 智慧商城2.0（小程序）
        /// </summary>
        智慧商城2_0 = 2
    }

    /// <summary>
    /// 订单查看范围
    /// </summary>
    public enum OrderLinkMarkType
    {
        /// <summary>
        /// 专卖店后台查看（门店全部订单）
        /// </summary>
        专卖店后台查看JBH001 = 1,

        /// <summary>
        /// 仅员工自己查看我的订单
        /// </summary>
        仅员工自己查看我的订单 = 2,

        /// <summary>
        /// 总部后台查看（按机器）
        /// </summary>
        总部后台查看MachineID = 3
    }

    /// <summary>
    /// 库存显示方式
    /// </summary>
    public enum StockType
    {
        /// <summary>
        /// 虚拟库存
        /// </summary>
        虚拟库存 = 2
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
