using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品筛选
    /// </summary>
    public partial class ProductSearch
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
        /// 四九转三九标识
        /// </summary>
        public int? Four9ToThree9Mark { get; set; }

        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }
    }
}
