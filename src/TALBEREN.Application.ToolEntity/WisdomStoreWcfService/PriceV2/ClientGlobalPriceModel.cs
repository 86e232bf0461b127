using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 全局金价设置
    /// </summary>
    public partial class ClientGlobalPriceModel
    {
        /// <summary>
        /// 基础金价名称
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// 金价类型（1基础金价加价 2固定金价）
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// 基础金价加价
        /// </summary>
        public decimal GoldPriceUnitA { get; set; }
        /// <summary>
        /// 固定金价
        /// </summary>
        public decimal GoldPriceUnitB { get; set; }
        /// <summary>
        /// 加价类型
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// 金价
        /// </summary>
        public decimal? Price { get; set; }
    }
}
