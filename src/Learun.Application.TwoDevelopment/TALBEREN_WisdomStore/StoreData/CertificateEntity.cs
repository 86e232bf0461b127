using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CertificateEntity
    /// </summary>
    [Table("TJ_WisdomStore_Certificate")]
    public partial class CertificateEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CertificateId { get; set; }
    }
}
