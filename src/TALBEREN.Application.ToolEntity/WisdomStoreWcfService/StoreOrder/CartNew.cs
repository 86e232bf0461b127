using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 购物车商品（编辑）
    /// </summary>
    public partial class CartNew
    {
        /// <summary>
        /// 购物车ID
        /// </summary>
        public string CartId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// 金价
        /// </summary>
        public double? GoldPrice { get; set; }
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
        /// 删除标记
        /// </summary>
        public int? DeleteMark { get; set; }
    }
}
