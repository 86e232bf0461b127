namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 物流状态
    /// </summary>
    public enum ExpressStatus
    {
        /// <summary>
        /// Wait_Shipment
        /// </summary>
        Wait_Shipment = 0,
        /// <summary>
        /// Wait_Signedfor
        /// </summary>
        Wait_Signedfor = 1,
        /// <summary>
        /// Yes_Signedfor
        /// </summary>
        Yes_Signedfor = 2
    }
}
