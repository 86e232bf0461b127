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
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
    }
}
