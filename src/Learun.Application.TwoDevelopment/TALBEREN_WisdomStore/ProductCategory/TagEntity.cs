using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 标签
    /// </summary>
    [Table("TJ_WisdomStore_Tag")]
    public partial class TagEntity
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        [Key]
        public string TagId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string TagName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
