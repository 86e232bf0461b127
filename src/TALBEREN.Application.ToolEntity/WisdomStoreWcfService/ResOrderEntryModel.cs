
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单商品
    /// </summary>
    public partial class ResOrderEntryModel
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        public string OrderEntryId { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodsId { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// 金重
        /// </summary>
        public decimal? GoldWeight { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal? SellPrice { get; set; }
    }
}
