// Stand-in for zbs_Client_References (the ERP's service references): the product-stock request as code that imports only
// the references' root namespace names it; it is the data API's request.
namespace zbs_Client_References
{
    /// <summary>
    /// 库存查询请求
    /// </summary>
    public class ReqWinProductStockList : ICyteVexDataApiServiceReference.ReqWinProductStockList
    {
    }
}
