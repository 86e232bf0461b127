// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 订单证书
    /// </summary>
    public partial class WinOutCertificate
    {
        /// <summary>
        /// 证书ID
        /// </summary>
        public string CertificateId { get; set; }
        /// <summary>
        /// 证书名称
        /// </summary>
        public string CertificateName { get; set; }
        /// <summary>
        /// 证书费
        /// </summary>
        public double? CertificatePrice { get; set; }
    }
}
