// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference): ResAccountRegistrationData, the registered account's answer.
namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 注册的客户账号
    /// </summary>
    public class ResAccountRegistrationData
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 客户ID（调用方按文本取用）
        /// </summary>
        public override string ToString()
        {
            return UserId;
        }
    }
}
