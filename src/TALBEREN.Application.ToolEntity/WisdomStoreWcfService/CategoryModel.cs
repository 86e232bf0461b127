using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 类别请求
    /// </summary>
    public partial class ReqCategoryModel
    {
        /// <summary>
        /// 类别
        /// </summary>
        public string CategoryId { get; set; }
    }

    /// <summary>
    /// 类别（图片）
    /// </summary>
    public partial class CategoryModel
    {
        /// <summary>
        /// 类别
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
        /// ParentId
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
    }
}
