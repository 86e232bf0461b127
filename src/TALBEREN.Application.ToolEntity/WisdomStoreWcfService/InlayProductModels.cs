using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 镶嵌商品列表请求
    /// </summary>
    public partial class ReqInlayProductList
    {
        /// <summary>
        /// 搜索条件
        /// </summary>
        public InlayProductSearch ProductSearch { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }

    /// <summary>
    /// 镶嵌商品搜索条件
    /// </summary>
    public partial class InlayProductSearch
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public List<string> ProductId { get; set; }

        /// <summary>
        /// 标价机制
        /// </summary>
        public List<string> PriceMechanismIds { get; set; }

        /// <summary>
        /// 品类
        /// </summary>
        public List<string> CategoryId { get; set; }

        /// <summary>
        /// 大类
        /// </summary>
        public List<string> ClassificationId { get; set; }

        /// <summary>
        /// 品类子项
        /// </summary>
        public List<string> CategoryItemId { get; set; }

        /// <summary>
        /// 成色
        /// </summary>
        public List<string> GoldTypeItemId { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public List<string> TagItemId { get; set; }

        /// <summary>
        /// 石重范围
        /// </summary>
        public List<decimal> StoneWeights { get; set; }

        /// <summary>
        /// 专区类型
        /// </summary>
        public List<string> SpecialTypeId { get; set; }

        /// <summary>
        /// 置顶商品
        /// </summary>
        public List<string> ProductTopId { get; set; }

        /// <summary>
        /// 收藏人
        /// </summary>
        public string CollectorId { get; set; }

        /// <summary>
        /// 关键字
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// 商品标识
        /// </summary>
        public string GoodsMark { get; set; }

        /// <summary>
        /// 金重起
        /// </summary>
        public double GoldWeightStart { get; set; }

        /// <summary>
        /// 金重止
        /// </summary>
        public double GoldWeightEnd { get; set; }

        /// <summary>
        /// 尺寸起
        /// </summary>
        public string SizeStrStart { get; set; }

        /// <summary>
        /// 尺寸止
        /// </summary>
        public string SizeStrEnd { get; set; }
    }

    /// <summary>
    /// 镶嵌商品
    /// </summary>
    public partial class ResInlayProductList
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ProductName { get; set; }
    }

    /// <summary>
    /// 专区类型查询条件
    /// </summary>
    public partial class gc<T>
    {
        /// <summary>
        /// 专区类型ID
        /// </summary>
        public T SpecialTypeId { get; set; }

        public gc(T specialTypeId) { SpecialTypeId = specialTypeId; }
    }

    /// <summary>
    /// 收藏查询条件
    /// </summary>
    public partial class fj<T>
    {
        /// <summary>
        /// 收藏人ID
        /// </summary>
        public T CollectorId { get; set; }

        public fj(T collectorId) { CollectorId = collectorId; }
    }
}
