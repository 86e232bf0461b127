namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 支付状态
    /// </summary>
    public enum PaymentStatus
    {
        /// <summary>
        /// Wait_Payment
        /// </summary>
        Wait_Payment = 0,
        /// <summary>
        /// Wait_PaymentDelivery
        /// </summary>
        Wait_PaymentDelivery = 1,
        /// <summary>
        /// Yes_Payment
        /// </summary>
        Yes_Payment = 2
    }
}
