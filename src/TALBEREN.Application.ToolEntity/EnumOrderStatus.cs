namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 订单状态
    /// </summary>
    public enum EnumOrderStatus
    {
        /// <summary>
        /// Wait_Confirm
        /// </summary>
        Wait_Confirm = 1,
        /// <summary>
        /// Wait_Shipment
        /// </summary>
        Wait_Shipment = 2,
        /// <summary>
        /// Yes_Complete
        /// </summary>
        Yes_Complete = 3,
        /// <summary>
        /// Yes_Cancel
        /// </summary>
        Yes_Cancel = 4
    }
}
