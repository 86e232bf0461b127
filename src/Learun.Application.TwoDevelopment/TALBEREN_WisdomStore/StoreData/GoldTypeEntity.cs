using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// GoldTypeEntity
    /// </summary>
    [Table("TJ_WisdomStore_GoldType")]
    public class GoldTypeEntity
    {
        /// <summary>
        /// GoldTypeId
        /// </summary>
        [Key]
        public string GoldTypeId { get; set; }
        /// <summary>
        /// GoldTypeName
        /// </summary>
        public string GoldTypeName { get; set; }
    }
}
