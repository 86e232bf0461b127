// Stand-in for zbs_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service, referenced a second
// time under the zbs name): ReqAccountRegistrationData, its account registration contract, the one of the evrador reference.
namespace zbs_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 账号注册请求
    /// </summary>
    public class ReqAccountRegistrationData : evrador_Client_References.ICyteVexCommonServiceReference.ReqAccountRegistrationData
    {
    }
}
