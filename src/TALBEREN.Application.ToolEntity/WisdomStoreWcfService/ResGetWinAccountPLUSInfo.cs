
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 账户信息（钻石会员）
    /// </summary>
    public partial class ResGetWinAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string Encode { get; set; }
        /// <summary>
        /// 登录标识
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// 是否验证授权库存 1=是，2=否
        /// </summary>
        public int? LicenseCheckMark { get; set; }
        /// <summary>
        /// 是否试验钻石 1=正常，2=试验
        /// </summary>
        public int? PlusTestMark { get; set; }
        /// <summary>
        /// 是否授权普通会员购买 1=是，2=否
        /// </summary>
        public int? PlusMark { get; set; }
        /// <summary>
        /// 证书组ID
        /// </summary>
        public string PlusCertificateId { get; set; }
        /// <summary>
        /// 商城标志
        /// </summary>
        public string PlusMallLogo { get; set; }
    }
}
