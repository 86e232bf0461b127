// Stand-in for zbs_Client_References.IZhaoJinDataApiServiceReference (the ERP's product-data WCF service reference):
// the contract, its client and the data contracts that the service layer names.
namespace zbs_Client_References.IZhaoJinDataApiServiceReference
{
    /// <summary>
    /// 商品数据接口
    /// </summary>
    public partial interface IDataApi
    {
    }

    /// <summary>
    /// 商品数据接口客户端
    /// </summary>
    public partial class DataApiClient : IDataApi
    {
    }
}
