using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ProductStockSizeEntity
    /// </summary>
    [Table("STORE_ProductStockSize")]
    public class ProductStockSizeEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ProductStockSizeId { get; set; }
    }
}
