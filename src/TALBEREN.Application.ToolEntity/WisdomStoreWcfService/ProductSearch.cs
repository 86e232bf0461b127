using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品筛选
    /// </summary>
    public class ProductSearch
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public List<string> ProductId { get; set; }

        /// <summary>
        /// 平台
        /// </summary>
        public int? Platform { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 关键字（标题、款号）
        /// </summary>
        public string SearchString { get; set; }
        /// <summary>
        /// 主石标志（0全部 2活动商品）
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// 专题ID
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// 最小库存
        /// </summary>
        public int? MinStockQuantity { get; set; }
    }
}
