using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CertificateCategoryEntity
    {
        /// <summary>
        /// GoldMark
        /// </summary>
        public int? GoldMark { get; set; }
        /// <summary>
        /// LogoUrl
        /// </summary>
        public string LogoUrl { get; set; }
        /// <summary>
        /// CertificateName
        /// </summary>
        public string CertificateName { get; set; }
    }
}
