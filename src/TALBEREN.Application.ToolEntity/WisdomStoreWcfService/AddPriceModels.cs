using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户加价设置
    /// </summary>
    public partial class ClientAddPriceModel
    {
        /// <summary>
        /// 附加费ID
        /// </summary>
        public string PriceAddId { get; set; }

        /// <summary>
        /// 加价类别
        /// </summary>
        public int? AddPriceCategory { get; set; }

        /// <summary>
        /// 加价方式
        /// </summary>
        public int? AddPriceModel { get; set; }

        /// <summary>
        /// 金价方式（1 基础金价加价，2 固定金价）
        /// </summary>
        public int? GoldPriceCategory { get; set; }

        /// <summary>
        /// 基础金价
        /// </summary>
        public decimal? BaseGoldPrice { get; set; }

        /// <summary>
        /// 金价加价（每克）
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }

        /// <summary>
        /// 固定金价（每克）
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }

        /// <summary>
        /// 配件加价倍率
        /// </summary>
        public decimal? AccessoryAddPrice { get; set; }

        /// <summary>
        /// 组合金重分界
        /// </summary>
        public double? GroupGoldWeight { get; set; }

        /// <summary>
        /// 分段加价
        /// </summary>
        public List<AddPriceBatchModel> AddPriceBatchList { get; set; }

        /// <summary>
        /// 分段加价（二）
        /// </summary>
        public List<AddPriceBatchModel> AddPriceBatchList2 { get; set; }

        /// <summary>
        /// 加价ID
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// 附加费名称
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// 类别（3 零售金价，4 回收金价）
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 零售金价（基础金价加价后）
        /// </summary>
        public decimal? UnitASalePrice { get; set; }
        /// <summary>
        /// 加价说明
        /// </summary>
        public string DefaultValue { get; set; }
    }

    /// <summary>
    /// 分段加价
    /// </summary>
    public partial class AddPriceBatchModel
    {
        /// <summary>
        /// 分段ID
        /// </summary>
        public string ClientAddPriceBatchId { get; set; }

        /// <summary>
        /// 加价ID
        /// </summary>
        public string ClientAddPriceId { get; set; }

        /// <summary>
        /// 加价类别
        /// </summary>
        public int? AddPriceCategory { get; set; }

        /// <summary>
        /// 起
        /// </summary>
        public decimal? StartSearch { get; set; }

        /// <summary>
        /// 止
        /// </summary>
        public decimal? EndSearch { get; set; }

        /// <summary>
        /// 加价值
        /// </summary>
        public double? AddPriceValue { get; set; }
    }
}
