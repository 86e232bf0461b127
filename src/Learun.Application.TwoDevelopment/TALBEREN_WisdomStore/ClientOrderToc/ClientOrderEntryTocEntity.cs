using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 零售订单明细
    /// </summary>
    [Table("TJ_WisdomStore_ClientOrderEntryToc")]
    public partial class ClientOrderEntryTocEntity
    {
        #region 实体成员
        /// <summary>
        /// 明细ID
        /// </summary>
        [Key]
        public string OrderEntryId { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 商品标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 类名
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 克重
        /// </summary>
        public decimal? GoldWeight { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// 金价
        /// </summary>
        public decimal? GoldPrice { get; set; }
        /// <summary>
        /// 基础工费
        /// </summary>
        public decimal? Fee { get; set; }
        /// <summary>
        /// 附加工费（每克）
        /// </summary>
        public decimal? AddFee { get; set; }
        /// <summary>
        /// 证书费
        /// </summary>
        public decimal? CertificatePrice { get; set; }
        /// <summary>
        /// 件工费
        /// </summary>
        public decimal? AccessoryFeePrice { get; set; }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? SellPrice { get; set; }
        /// <summary>
        /// 零售金价
        /// </summary>
        public decimal? ShopGoldPrice { get; set; }
        /// <summary>
        /// 精品工费
        /// </summary>
        public decimal? ShopAddFee { get; set; }
        /// <summary>
        /// 零售件工费
        /// </summary>
        public decimal? ShopAccessoryFeePrice { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? CostPrice { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodsId { get; set; }
        #endregion
    }
}
