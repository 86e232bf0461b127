// Stand-in for zbs_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference under the zbs
// name): ResGetWinAccountPLUSInfo, its account contract, the evrador reference's.
namespace zbs_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 账户信息（plus）
    /// </summary>
    public class ResGetWinAccountPLUSInfo : evrador_Client_References.ICyteVexCommonServiceReference.ResGetWinAccountPLUSInfo
    {
    }
}
