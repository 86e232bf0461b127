using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户价格机制
    /// </summary>
    public partial class AllPriceMechanismList
    {
        /// <summary>
        /// 成色金价设置主键
        /// </summary>
        public string ClientAddPriceGoldId { get; set; }
        /// <summary>
        /// 加价品类名称
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// 基础金价名称
        /// </summary>
        public string GoldTypePriceBase { get; set; }
        /// <summary>
        /// 金价类型
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// 基础金价加价
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// 固定金价
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }
        /// <summary>
        /// 计价方式
        /// </summary>
        public int? PriceAddMode { get; set; }
        /// <summary>
        /// 金价名称展示
        /// </summary>
        public int? PriceNameMark { get; set; }
    }
}
