using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 金价
    /// </summary>
    public partial class ResGetGoldPrice
    {
        /// <summary>
        /// 品种
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 价格（元/克）
        /// </summary>
        public decimal? Price { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 报价时间
        /// </summary>
        public DateTime? DateTime { get; set; }
    }
}
