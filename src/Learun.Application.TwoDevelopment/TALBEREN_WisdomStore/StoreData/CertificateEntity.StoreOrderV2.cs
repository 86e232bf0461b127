using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CertificateEntity
    {
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// LogoUrl
        /// </summary>
        public string LogoUrl { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
    }
}
