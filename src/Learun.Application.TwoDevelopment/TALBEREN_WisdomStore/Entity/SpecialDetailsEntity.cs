using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// SpecialDetailsEntity
    /// </summary>
    [Table("TJ_WisdomStore_SpecialDetails")]
    public partial class SpecialDetailsEntity
    {
        /// <summary>
        /// DataId
        /// </summary>
        [Key]
        public string DataId { get; set; }
    }
}
