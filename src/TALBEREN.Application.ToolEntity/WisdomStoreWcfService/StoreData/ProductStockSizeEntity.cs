using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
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
        /// <summary>
        /// CategoryId
        /// </summary>
        public short? CategoryId { get; set; }
        /// <summary>
        /// StockName
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// ValueDec
        /// </summary>
        public decimal? ValueDec { get; set; }
        /// <summary>
        /// ValueStr
        /// </summary>
        public string ValueStr { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 尺寸
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Nums { get; set; }
    }
}
