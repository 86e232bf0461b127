using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品库存数统计
    /// </summary>
    public partial class ProductStockNumsModel
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// 品类子项ID
        /// </summary>
        public string CategoryItemId { get; set; }
        /// <summary>
        /// 分类ID
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 加价品类ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 价格机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// 库存数
        /// </summary>
        public int Nums { get; set; }
    }
}
