using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CartShopEntity
    /// </summary>
    [Table("TJ_WisdomStore_CartShop")]
    public partial class CartShopEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CartShopId { get; set; }
        /// <summary>
        /// AddFeeName
        /// </summary>
        public string AddFeeName { get; set; }
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// CartId
        /// </summary>
        public string CartId { get; set; }
        /// <summary>
        /// CostPrice
        /// </summary>
        public decimal? CostPrice { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// DiscountedPrice
        /// </summary>
        public double? DiscountedPrice { get; set; }
        /// <summary>
        /// Fee
        /// </summary>
        public double? Fee { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public decimal? GoldPrice { get; set; }
        /// <summary>
        /// GoldWeight
        /// </summary>
        public decimal? GoldWeight { get; set; }
        /// <summary>
        /// GoodsId
        /// </summary>
        public string GoodsId { get; set; }
        /// <summary>
        /// GoodsImg
        /// </summary>
        public string GoodsImg { get; set; }
        /// <summary>
        /// GoodsJson
        /// </summary>
        public string GoodsJson { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// Parameters
        /// </summary>
        public string Parameters { get; set; }
        /// <summary>
        /// Quantity
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public decimal? SellPrice { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
    }
}
