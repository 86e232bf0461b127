using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 产品类别
    /// </summary>
    public partial class ResCategoryData
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// 搜索键
        /// </summary>
        public string SearchCategoryKey { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int? CategoryValue { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 跳转类型
        /// </summary>
        public int? JumpType { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        public int? DataType { get; set; }
    }
}
