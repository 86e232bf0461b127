using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单证书
    /// </summary>
    public partial class OutCertificate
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
