// Stand-in for zbs_Client_References.IZhaoJinCommonServiceReference (the ERP's common WCF service reference): ReqWinAccountPLUSInfo, its account request contract.
using System.Runtime.Serialization;

namespace zbs_Client_References.IZhaoJinCommonServiceReference
{
    /// <summary>
    /// 企业账号信息请求
    /// </summary>
    [DataContract]
    public class ReqWinAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        [DataMember]
        public string UserId { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        [DataMember]
        public string EnCode { get; set; }
        /// <summary>
        /// 设备类型
        /// </summary>
        [DataMember]
        public int Device { get; set; }
        /// <summary>
        /// 在线标识
        /// </summary>
        [DataMember]
        public string OnlineMark { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        [DataMember]
        public int Time { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        [DataMember]
        public string VerId { get; set; }
        /// <summary>
        /// 签名
        /// </summary>
        [DataMember]
        public string Sign { get; set; }
    }
}
