using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商品品类
    /// </summary>
    [Table("TJ_WisdomStore_Category")]
    public partial class CategoryEntity
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        [Key]
        public string CategoryId { get; set; }

        /// <summary>
        /// 品类名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 上级ID（顶级为 0）
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 版本（2 为新版款式品类）
        /// </summary>
        public int? VersionMark { get; set; }

        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
