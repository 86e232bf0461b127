using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// FeedbackCategoryEntity
    /// </summary>
    [Table("STORE_FeedbackCategory")]
    public class FeedbackCategoryEntity
    {
            /// <summary>
        /// FeedbackCategoryId
        /// </summary>
        [Key]
        public string FeedbackCategoryId { get; set; }
        /// <summary>
        /// ParentId
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
}
}
