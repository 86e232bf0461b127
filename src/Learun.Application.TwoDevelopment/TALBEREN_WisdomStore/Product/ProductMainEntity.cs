using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 产品主信息（订单明细、购物车中保存的商品快照）
    /// </summary>
    public partial class ProductMainEntity
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 类别ID
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryItemId { get; set; }

        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// 价格机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 工费
        /// </summary>
        public double? SaleFeePrice { get; set; }

        /// <summary>
        /// 工费单位
        /// </summary>
        public int? SaleFeePriceUnit { get; set; }

        /// <summary>
        /// 附加工费
        /// </summary>
        public double? SaleOtherFeePrice { get; set; }

        /// <summary>
        /// 附加工费单位
        /// </summary>
        public int? SaleOtherFeePriceUnit { get; set; }

        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }

        /// <summary>
        /// 特价标识
        /// </summary>
        public int? SpecialMark { get; set; }

        /// <summary>
        /// 库存显示方式
        /// </summary>
        public string StockShowModel { get; set; }
    }
}
