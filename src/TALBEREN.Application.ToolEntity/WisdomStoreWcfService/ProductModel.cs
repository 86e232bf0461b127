using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品计价基础信息
    /// </summary>
    public partial class ProductModel
    {
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// 售价类型（1填金价）
        /// </summary>
        public int SellPriceType { get; set; }
        /// <summary>
        /// 工费单位（2按克）
        /// </summary>
        public int SaleFeePriceUnit { get; set; }
        /// <summary>
        /// 其他费用单位（2按克）
        /// </summary>
        public int SaleOtherFeePriceUnit { get; set; }
        /// <summary>
        /// 工费
        /// </summary>
        public double SaleFeePrice { get; set; }
        /// <summary>
        /// 配件费
        /// </summary>
        public double AccessoryFeePrice { get; set; }
        /// <summary>
        /// 最小克重
        /// </summary>
        public double MinGoldWeight { get; set; }
        /// <summary>
        /// 其他工费
        /// </summary>
        public double OtherFeePrice { get; set; }
    }
}
