using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CertificateCategoryEntity
    {
        /// <summary>
        /// 证书名称
        /// </summary>
        public string CertificateName { get; set; }

        /// <summary>
        /// 金价标识
        /// </summary>
        public int? GoldMark { get; set; }

        /// <summary>
        /// 证书图标
        /// </summary>
        public string LogoUrl { get; set; }
    }
}
