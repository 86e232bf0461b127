// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 订单列表中的订单（订单头与明细）
    /// </summary>
    public partial class ResWinGetPlusOrderList : ResWinGetPlusOrderEntry
    {
    }
}
