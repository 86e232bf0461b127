// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data WCF service reference): the contract and its client.
namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP 数据接口
    /// </summary>
    public partial interface IDataApi
    {
    }

    /// <summary>
    /// ERP 数据接口客户端
    /// </summary>
    public partial class DataApiClient : IDataApi
    {
    }
}
