using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店商品
    /// </summary>
    [Table("TJ_WisdomStore_Product")]
    public class ProductEntity
    {
        #region 实体成员
        /// <summary>
        /// 商品ID
        /// </summary>
        [Key]
        public string ProductId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 克重
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// 销售价
        /// </summary>
        public double? SellPrice { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public int? StockQuantity { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double? CostPrice { get; set; }
        /// <summary>
        /// 最小金重
        /// </summary>
        public double? MinGoldWeight { get; set; }
        /// <summary>
        /// 最大金重
        /// </summary>
        public double? MaxGoldWeight { get; set; }
        /// <summary>
        /// 主石标志
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// 材质ID
        /// </summary>
        public string MaterialId { get; set; }
        #endregion
    }
}
