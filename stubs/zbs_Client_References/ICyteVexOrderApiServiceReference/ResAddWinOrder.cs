// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 下单结果
    /// </summary>
    public partial class ResAddWinOrder
    {
        /// <summary>
        /// 成功的订单
        /// </summary>
        public WinSuccess Success { get; set; }
    }

    /// <summary>
    /// 成功的订单
    /// </summary>
    public partial class WinSuccess
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
    }
}
