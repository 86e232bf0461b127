using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单明细
    /// </summary>
    public partial class PlusOrderEntry
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        public string OrderEntryId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodsId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 商品参数
        /// </summary>
        public string Parameters { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int Quantity { get; set; }
        /// <summary>
        /// 金价
        /// </summary>
        public double? GoldPrice { get; set; }
        /// <summary>
        /// 克重
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public double? SellPrice { get; set; }
        /// <summary>
        /// 工费
        /// </summary>
        public double? SaleFeePrice { get; set; }
        /// <summary>
        /// 附加工费
        /// </summary>
        public double? SaleOtherFeePrice { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public List<NormalTag> Tags { get; set; }
    }
}
