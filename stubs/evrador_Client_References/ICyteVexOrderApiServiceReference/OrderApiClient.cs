// Stand-in for evrador_Client_References.ICyteVexOrderApiServiceReference (the same ERP order API under the evrador
// service reference): IOrderApi and OrderApiClient are the zbs reference's contract and client (one ERP, one set of tables).
namespace evrador_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// ERP 订单接口
    /// </summary>
    public interface IOrderApi : zbs_Client_References.ICyteVexOrderApiServiceReference.IOrderApi
    {
    }

    /// <summary>
    /// ERP 订单接口客户端
    /// </summary>
    public class OrderApiClient : zbs_Client_References.ICyteVexOrderApiServiceReference.OrderApiClient, IOrderApi
    {
    }
}
