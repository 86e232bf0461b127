using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StockEntity
    /// </summary>
    [Table("TJ_WisdomStore_Stock")]
    public partial class StockEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string StockId { get; set; }
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// ExpansionMark
        /// </summary>
        public int? ExpansionMark { get; set; }
        /// <summary>
        /// GoldTypeName
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// GoldWeight
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// InnerNumber
        /// </summary>
        public string InnerNumber { get; set; }
        /// <summary>
        /// MainStoneName
        /// </summary>
        public string MainStoneName { get; set; }
        /// <summary>
        /// SaleFeePrice
        /// </summary>
        public double? SaleFeePrice { get; set; }
        /// <summary>
        /// SaleOtherFeePrice
        /// </summary>
        public double? SaleOtherFeePrice { get; set; }
        /// <summary>
        /// StatusMark
        /// </summary>
        public int? StatusMark { get; set; }
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// Quantity
        /// </summary>
        public int Quantity { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public double? SellPrice { get; set; }
        /// <summary>
        /// StockSize
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// 加价类别（取商品的）
        /// </summary>
        [NotMapped]
        public string PriceAddId { get; set; }
        /// <summary>
        /// 金种（取商品的）
        /// </summary>
        [NotMapped]
        public string GoldTypeId { get; set; }
    }
}
