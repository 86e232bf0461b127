/*
 * Flat export row for one order entry, combining order fields with the entry's weights, prices and
 * fees.
 */
namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 有效订单明细（导出行）
    /// </summary>
    public class ValidOrderDetailModel
    {
        public string OrderNo { get; set; }
        /// <summary>
        /// The order's total, repeated on every row of the same order.
        /// </summary>
        public decimal? TotalPrice { get; set; }
        public string OrderNoToc { get; set; }
        public string ClerkNickName { get; set; }
        /// <summary>
        /// Nickname and mobile joined by a slash.
        /// </summary>
        public string NickNameMobile { get; set; }
        public string Title { get; set; }
        public string Barcode { get; set; }
        public string CategoryName { get; set; }
        public decimal? GoldWeight { get; set; }
        public int? Quantity { get; set; }
        public decimal? GoldPrice { get; set; }
        public decimal? Fee { get; set; }
        public decimal? AddFee { get; set; }
        /// <summary>
        /// 合计附加工费 = 附加工费 × 克重
        /// </summary>
        public decimal? TotalAddFee { get; set; }
        public decimal? CertificatePrice { get; set; }
        public decimal? AccessoryFeePrice { get; set; }
        public decimal? SellPrice { get; set; }
        public decimal? ShopGoldPrice { get; set; }
        public decimal? ShopAddFee { get; set; }
        public decimal? ShopAccessoryFeePrice { get; set; }
        public decimal? CostPrice { get; set; }
        public string CoverPicture { get; set; }
        /// <summary>
        /// The order's remark, repeated on every row of the order.
        /// </summary>
        public string Description { get; set; }
    }
}
