// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's WCF service reference): IDataApi, the
// data API's contract; its members are added as the code calls them.
namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP 数据接口
    /// </summary>
    public partial interface IDataApi
    {
    }
}
