using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// SpecialMainEntity
    /// </summary>
    [Table("TJ_WisdomStore_SpecialMain")]
    public partial class SpecialMainEntity
    {
        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// StartDate
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// SpecialMainId
        /// </summary>
        [Key]
        public string SpecialMainId { get; set; }
        /// <summary>
        /// DiscountType
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// StyleMainId
        /// </summary>
        public string StyleMainId { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
    }
}
