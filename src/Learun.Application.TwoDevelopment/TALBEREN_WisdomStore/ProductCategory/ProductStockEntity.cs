using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店商品库存
    /// </summary>
    [Table("TJ_WisdomStore_ProductStock")]
    public partial class ProductStockEntity
    {
        /// <summary>
        /// 库存ID
        /// </summary>
        [Key]
        public string ProductStockId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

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
        /// 大类ID
        /// </summary>
        public string ClassificationId { get; set; }

        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 标签ID
        /// </summary>
        public string TagItemId { get; set; }

        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int? Nums { get; set; }
    }
}
