// Stand-in for zbs_Client_References.IZhaoJinCommonServiceReference (the ERP's common WCF service reference): ResGetWinAccountPLUSInfo, the ERP's account row and answer contract.
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace zbs_Client_References.IZhaoJinCommonServiceReference
{
    /// <summary>
    /// 企业账号信息（ERP 账户表的一行）
    /// </summary>
    [DataContract]
    [Table("ZBS_Common_AccountPLUSInfo")]
    public partial class ResGetWinAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        [DataMember]
        [Key]
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        [DataMember]
        public string Encode { get; set; }
        /// <summary>
        /// 在线标识
        /// </summary>
        [DataMember]
        public string OnlineMark { get; set; }
        /// <summary>
        /// 授权审核标识
        /// </summary>
        [DataMember]
        public int? LicenseCheckMark { get; set; }
        /// <summary>
        /// 试用标识
        /// </summary>
        [DataMember]
        public int? PlusTestMark { get; set; }
        /// <summary>
        /// 企业版标识
        /// </summary>
        [DataMember]
        public int? PlusMark { get; set; }
        /// <summary>
        /// 是否展示克重
        /// </summary>
        [DataMember]
        public int PFPlusShowGoldWeightMark { get; set; }

        /// <summary>
        /// 新版金价设置标识
        /// </summary>
        [DataMember]
        public int? ShopGoldPriceV2SetMark { get; set; }

        /// <summary>
        /// 联系人（注册时的姓名）
        /// </summary>
        [DataMember]
        public string RealName { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        [DataMember]
        public string Mobile { get; set; }
    }

    /// <summary>
    /// 企业账号信息的应答
    /// </summary>
    [DataContract]
    public class ResEntityOfResGetWinAccountPLUSInfo
    {
        /// <summary>
        /// 返回码（0 成功）
        /// </summary>
        [DataMember]
        public int Code { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        [DataMember]
        public string Msg { get; set; }
        /// <summary>
        /// 账号信息
        /// </summary>
        [DataMember]
        public ResGetWinAccountPLUSInfo Data { get; set; }
    }
}
