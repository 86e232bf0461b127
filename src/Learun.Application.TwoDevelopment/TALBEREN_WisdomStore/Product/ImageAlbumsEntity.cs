using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商品图片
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
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 图片路径
        /// </summary>
        public string OriginalPath { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
