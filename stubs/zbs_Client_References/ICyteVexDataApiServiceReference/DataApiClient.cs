// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's WCF service reference): DataApiClient,
// the data API's client; its members are added as the code calls them, each working on the ERP's own tables.
namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP 数据接口客户端
    /// </summary>
    public partial class DataApiClient : IDataApi
    {
    }
}
