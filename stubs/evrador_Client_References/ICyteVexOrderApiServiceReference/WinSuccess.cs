// Stand-in for evrador_Client_References.ICyteVexOrderApiServiceReference (the same ERP order API under the evrador
// service reference): the order-placed answer is the zbs reference's.
namespace evrador_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 下单成功
    /// </summary>
    public class WinSuccess : zbs_Client_References.ICyteVexOrderApiServiceReference.WinSuccess
    {
    }
}
