using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商品分类
    /// </summary>
    [Table("TJ_WisdomStore_Classification")]
    public partial class ClassificationEntity
    {
        /// <summary>
        /// 分类ID
        /// </summary>
        [Key]
        public string ClassificationId { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string ClassificationName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
