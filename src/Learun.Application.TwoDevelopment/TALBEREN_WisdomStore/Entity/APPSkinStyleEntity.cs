using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APPSkinStyleEntity
    /// </summary>
    [Table("TJ_WisdomStore_APPSkinStyle")]
    public partial class APPSkinStyleEntity
    {
        /// <summary>
        /// StyleId
        /// </summary>
        [Key]
        public string StyleId { get; set; }

        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// DefaultMark
        /// </summary>
        public int? DefaultMark { get; set; }
    }
}
