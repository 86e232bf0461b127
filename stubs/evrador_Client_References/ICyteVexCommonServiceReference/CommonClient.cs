// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF API service reference):
// ICommon and its client CommonClient. The activity helper only opens the client; it calls none of its members.
namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP 通用接口
    /// </summary>
    public interface ICommon
    {
    }

    /// <summary>
    /// ERP 通用接口客户端
    /// </summary>
    public class CommonClient : ICommon
    {
    }
}
