using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 全局金价
    /// </summary>
    public partial class GlobalPriceModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// 基础金价名称
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 金价
        /// </summary>
        public decimal? Price { get; set; }
        /// <summary>
        /// 金价类型
        /// </summary>
        public int? GoldPriceCategory { get; set; }
    }
}
