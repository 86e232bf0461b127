using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 实时金价
    /// </summary>
    public partial class RealTimeGoldPriceOutput
    {
        /// <summary>
        /// 加价品类ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 加价品类名称
        /// </summary>
        public string PriceAddName { get; set; }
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
        /// 金价设置值
        /// </summary>
        public decimal GoldPriceUnit { get; set; }
        /// <summary>
        /// 实时金价
        /// </summary>
        public decimal GoldPrice { get; set; }
        /// <summary>
        /// 金价名称展示
        /// </summary>
        public int? PriceNameMark { get; set; }
        /// <summary>
        /// 计价方式
        /// </summary>
        public int? PriceAddMode { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
