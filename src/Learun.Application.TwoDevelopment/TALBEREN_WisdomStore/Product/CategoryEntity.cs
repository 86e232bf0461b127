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
        /// 上级ID（0为一级）
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
