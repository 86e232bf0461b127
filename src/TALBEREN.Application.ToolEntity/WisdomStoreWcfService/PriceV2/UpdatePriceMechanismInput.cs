using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 修改价格机制请求
    /// </summary>
    public partial class UpdatePriceMechanismInput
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
        /// 价格机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 标识
        /// </summary>
        public int? Mark { get; set; }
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
        /// 工费计算方式
        /// </summary>
        public int? FeeCategoryMode { get; set; }
        /// <summary>
        /// 工费开关
        /// </summary>
        public int? FeeOpenMark { get; set; }
        /// <summary>
        /// 配件计价方式
        /// </summary>
        public int? AccessoryCategoryMode { get; set; }
        /// <summary>
        /// 金价展示开关
        /// </summary>
        public int? GoldPriceShopMark { get; set; }
        /// <summary>
        /// 克重开关
        /// </summary>
        public int? GoldWeightMark { get; set; }
        /// <summary>
        /// 克重展示开关
        /// </summary>
        public int? GoldWeightShopMark { get; set; }
        /// <summary>
        /// 分组克重
        /// </summary>
        public decimal? GroupGoldWeight { get; set; }
        /// <summary>
        /// 金价名称展示
        /// </summary>
        public int? PriceNameMark { get; set; }
        /// <summary>
        /// 克重区间
        /// </summary>
        public List<GoldWeightItem> CostGramWeightList { get; set; }
        /// <summary>
        /// 精品工费区间
        /// </summary>
        public List<PriceMechanismIntervalModel> CostLaborList { get; set; }
        /// <summary>
        /// 件工费倍率区间
        /// </summary>
        public List<PriceMechanismIntervalModel> CostRateList { get; set; }
        /// <summary>
        /// 售价倍率区间
        /// </summary>
        public List<PriceMechanismIntervalModel> CostAccessoriesList { get; set; }

    }
}
