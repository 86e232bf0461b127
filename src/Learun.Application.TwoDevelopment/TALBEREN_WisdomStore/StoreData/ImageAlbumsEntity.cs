using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ImageAlbumsEntity
    /// </summary>
    [Table("TJ_WisdomStore_ImageAlbums")]
    public partial class ImageAlbumsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ImageAlbumsId { get; set; }
        /// <summary>
        /// OriginalPath
        /// </summary>
        public string OriginalPath { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
    }
}
