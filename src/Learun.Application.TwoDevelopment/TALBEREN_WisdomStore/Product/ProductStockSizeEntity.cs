using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商品尺寸
    /// </summary>
    [Table("TJ_WisdomStore_ProductStockSize")]
    public partial class ProductStockSizeEntity
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        [Key]
        public int? CategoryId { get; set; }
        /// <summary>
        /// 尺寸
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Nums { get; set; }

        /// <summary>
        /// ValueDec
        /// </summary>
        public decimal? ValueDec { get; set; }
        /// <summary>
        /// StockName
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// ValueStr
        /// </summary>
        public string ValueStr { get; set; }
    }
}
