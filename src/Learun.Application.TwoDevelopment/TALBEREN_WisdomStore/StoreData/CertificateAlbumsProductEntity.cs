using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CertificateAlbumsProductEntity
    /// </summary>
    [Table("TJ_WisdomStore_CertificateAlbumsProduct")]
    public class CertificateAlbumsProductEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CertificateAlbumsProductId { get; set; }
        /// <summary>
        /// CertificateCategoryId
        /// </summary>
        public string CertificateCategoryId { get; set; }
        /// <summary>
        /// CertificatePrice
        /// </summary>
        public decimal? CertificatePrice { get; set; }
        /// <summary>
        /// GoldMark
        /// </summary>
        public int? GoldMark { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
    }
}
