using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// SpecialDetailsEntity
    /// </summary>
    [Table("TJ_WisdomStore_SpecialDetails")]
    public class SpecialDetailsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string SpecialDetailsId { get; set; }
        /// <summary>
        /// DataId
        /// </summary>
        public string DataId { get; set; }
    }
}
