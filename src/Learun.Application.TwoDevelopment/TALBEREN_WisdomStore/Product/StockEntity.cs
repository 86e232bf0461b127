using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商品库存
    /// </summary>
    [Table("TJ_WisdomStore_Stock")]
    public partial class StockEntity
    {
        /// <summary>
        /// 库存ID
        /// </summary>
        [Key]
        public string StockId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 内部编号
        /// </summary>
        public string InnerNumber { get; set; }
        /// <summary>
        /// 金重
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// 尺寸
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// 石重
        /// </summary>
        public decimal? StoneWeight { get; set; }
        /// <summary>
        /// 石重名称
        /// </summary>
        public string StoneWeightName { get; set; }
        /// <summary>
        /// 净度
        /// </summary>
        public string Clarity { get; set; }
        /// <summary>
        /// 颜色
        /// </summary>
        public string Color { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// 其他费用
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
        /// <summary>
        /// 库存数
        /// </summary>
        public int? StockNums { get; set; }
        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
