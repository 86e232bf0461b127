using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 品类子集（成色金价设置）
    /// </summary>
    public partial class CategorySubsetOutput
    {
        /// <summary>
        /// 成色金价设置主键
        /// </summary>
        public string ClientAddPriceGoldId { get; set; }
        /// <summary>
        /// 价格体系加价品类主键
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// 加价品类ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 成色名称
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// 基础金价名称
        /// </summary>
        public string GoldTypePriceBase { get; set; }
        /// <summary>
        /// 金价类型（1基础金价加价 2固定金价）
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
        /// 是否设置完整
        /// </summary>
        public bool IsCompleteSetup { get; set; }
    }
}
