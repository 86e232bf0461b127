using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品库存克重统计
    /// </summary>
    public partial class ProductStockGoldWeightModel
    {
        /// <summary>
        /// 尺寸
        /// </summary>
        public string SizeStr { get; set; }
        /// <summary>
        /// 克重
        /// </summary>
        public string GoldWeightStr { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public double WeightQty { get; set; }
    }
}
