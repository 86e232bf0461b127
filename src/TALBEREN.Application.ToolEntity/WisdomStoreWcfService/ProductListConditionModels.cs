using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品筛选条件请求
    /// </summary>
    public partial class ReqProductListCondition
    {
        /// <summary>
        /// 搜索条件
        /// </summary>
        public ProductSearch ProductSearch { get; set; }
    }

    /// <summary>
    /// 商品筛选条件
    /// </summary>
    public partial class ResProductListConditionModel
    {
        /// <summary>
        /// 条件
        /// </summary>
        public List<ProductListConditionModel> WinProductListConditionItems { get; set; }
    }

    /// <summary>
    /// 筛选条件项
    /// </summary>
    public partial class ProductListConditionModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 搜索键
        /// </summary>
        public string SearchKey { get; set; }

        /// <summary>
        /// 方式（Selectd 选择，Input 输入）
        /// </summary>
        public string SearchType { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// 选后刷新
        /// </summary>
        public int? IsRefresh { get; set; }

        /// <summary>
        /// 选项
        /// </summary>
        public List<SearchItem> SelectdItems { get; set; }

        /// <summary>
        /// 输入项
        /// </summary>
        public SearchValue InputItems { get; set; }
    }

    /// <summary>
    /// 选项
    /// </summary>
    public partial class SearchItem
    {
        /// <summary>
        /// ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// 输入项
    /// </summary>
    public partial class SearchValue
    {
        /// <summary>
        /// 起字段
        /// </summary>
        public string StartValue { get; set; }

        /// <summary>
        /// 止字段
        /// </summary>
        public string EndVallue { get; set; }

        /// <summary>
        /// 输入类型
        /// </summary>
        public string InputType { get; set; }
    }

    /// <summary>
    /// 标签
    /// </summary>
    public partial class PlusTag
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        public string TagId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string TagName { get; set; }
    }

    /// <summary>
    /// 标签项
    /// </summary>
    public partial class PlusTagItems
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        public string TagId { get; set; }

        /// <summary>
        /// 标签项ID
        /// </summary>
        public string TagItemId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string TagItemName { get; set; }
    }

    /// <summary>
    /// 大类
    /// </summary>
    public partial class ResClassification
    {
        /// <summary>
        /// 大类ID
        /// </summary>
        public string ClassificationId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ClassificationName { get; set; }
    }
}
