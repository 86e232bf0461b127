using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// FeedbackCategoryEntity
    /// </summary>
    [Table("TJ_WisdomStore_FeedbackCategory")]
    public partial class FeedbackCategoryEntity
    {
        /// <summary>
        /// ParentId
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// FeedbackCategoryId
        /// </summary>
        [Key]
        public string FeedbackCategoryId { get; set; }

        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
    }
}
