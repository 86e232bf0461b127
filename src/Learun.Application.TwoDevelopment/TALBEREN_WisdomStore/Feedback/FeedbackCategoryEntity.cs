using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 反馈类别
    /// </summary>
    [Table("TJ_WisdomStore_FeedbackCategory")]
    public partial class FeedbackCategoryEntity
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        [Key]
        public string FeedbackCategoryId { get; set; }

        /// <summary>
        /// 上级
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
