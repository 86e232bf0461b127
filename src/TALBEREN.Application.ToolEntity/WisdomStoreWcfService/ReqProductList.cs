using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品列表请求
    /// </summary>
    public class ReqProductList
    {
        /// <summary>
        /// 商品筛选
        /// </summary>
        public ProductSearch ProductSearch { get; set; }

        /// <summary>
        /// 分页参数
        /// </summary>
        public Pagination Pagination { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// Device
        /// </summary>
        public int Device { get; set; }
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int MainStoneMark { get; set; }
    }
}
