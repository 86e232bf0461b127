using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CertificateEntity
    {
        /// <summary>
        /// 证书类别
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 证书名称
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 证书图标
        /// </summary>
        public string LogoUrl { get; set; }
    }
}
