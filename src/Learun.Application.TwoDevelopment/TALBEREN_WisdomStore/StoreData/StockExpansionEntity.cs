using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StockExpansionEntity
    /// </summary>
    [Table("TJ_WisdomStore_StockExpansion")]
    public partial class StockExpansionEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string StockExpansionId { get; set; }
        /// <summary>
        /// StockId
        /// </summary>
        public string StockId { get; set; }
    }
}
